/*
 * Holds the data for one quotation as a mutable bag of values: the answers gathered in the
 * question objects, the chosen covers and their groups, premium and fee figures, referral and
 * status flags, sign-upgrade details, and offline insured details. Every public property is a
 * plain read/write pass-through to its storage, with no validation, no derived values and no
 * change notification. A caller fills the object by setting properties in any order, and another
 * reads them back unchanged. Nothing here keeps related values in step, so whoever sets one figure
 * or flag must set its partners as well.
 */
using System;

namespace HoleInOneCommon.DataObjects
{
    public partial class QuestionTransaction
    {
        #region Private Members
        /// <summary>
        /// The question and window objects below start as null and are only stored and returned by
        /// reference, so readers must handle null for any section that was never assigned.
        /// </summary>
        private HoleInOneCommon.DataObjects.Windows.EntryList entryList;
        private HoleInOneCommon.DataObjects.Windows.HoleInOne holeInOne;
        private string strXml;
        private GeneralQuestion generalQuestion;
        private EventQuestion eventQuestion;
        private PaymentGateway.PaymentCustomer paymentCustomer;
        private PublicLiabilityQuestion publicLiabilityQuestion;
        private FireworkAdditionalEventQuestion fireworkAdditionalEventQuestion;
        private EmployerLiabilityQuestion employerLiabilityQuestion;
        private CancellationLiabilityQuestion cancellationLiabilityQuestion;
        private PropertyLiabilityQuestion propertyLiabilityQuestion;
        /// <summary>
        /// These XML-bearing strings are stored as opaque text; nothing here parses, validates or
        /// escapes them, and they default to null rather than an empty string.
        /// </summary>
        private string _XmlNonAppearanceString;
        private string _XmlReferral;
        private bool _IsLiveQuotes;
        private string _XmlSpecialConditions;
        /// <summary>
        /// Identity fields: _quotationId is a non-nullable int, so a freshly built object reports 0
        /// rather than "no id", while _quotationNo defaults to null.
        /// </summary>
        private int _quotationId;
        private string _quotationNo;
        private string _copiedFrom;
        private string _ReissueOldQuotationNo;
        private int _policyMasterId;
        /// <summary>
        /// Unlike _quotationId, _userId is nullable, so "no user" is represented as null and stays
        /// distinct from a user id of 0.
        /// </summary>
        private int? _userId;
        /// <summary>
        /// Both dates are non-nullable, so an unset quote date or validity date reads as
        /// DateTime.MinValue, not null; callers that test for "not set" must compare against that
        /// value.
        /// </summary>
        private DateTime _quoteDate;
        private DateTime _quoteValidDate;
        private bool _isRenewed;
        /// <summary>
        /// The four group ids are nullable ints and are independent of the matching _is... flags
        /// below; setting a flag does not set a group, nor the reverse.
        /// </summary>
        private int? _publicLiabilityGroup;
        private int? _employerLiabilityGroup;
        private int? _propertyLiabilityGroup;
        private int? _cancellationLiabilityGroup;
        private bool _isPublicLiability;
        private bool _isEmployerLiability;
        private bool _isPropertyLiability;
        private bool _isCancellation;
        private bool _isNonAppearance;
        private string _publicLiabilityLevelOfCover;
        /// <summary>
        /// Excess and premium per liability type are nullable, so null (not supplied) and 0m
        /// (supplied as zero) are separate states; for example, _publicLiabilityExcess has HasValue
        /// false until it is assigned, even after assigning 0m.
        /// </summary>
        private decimal? _publicLiabilityExcess;
        private decimal? _publicLiabilityInsurancePremium;        
        private string _employerLiabilityLevelOfCover;
        private decimal? _employerLiabilityExcess;
        private decimal? _employerLiabilityInsurancePremium;
        private bool _isCurrent;
        private bool _isActive;
        private bool _IsUnderWriterRefer;
        private bool _IsCurrentForRerefer;
        private bool _IsSubjectTo;
        /// <summary>
        /// The headline money values are non-nullable decimals that default to 0m;
        /// _totalPayablePremium is stored on its own and is not computed here from
        /// _insurancePremium and _premiumTax.
        /// </summary>
        private decimal _insurancePremium;
        private decimal _premiumTax;
        private decimal _totalPayablePremium;
        private int _roleId;
        private int _specialConditionId;
        private string _specialConditionDescription;
        /// <summary>
        /// Both Guid fields are nullable and stored separately from the int-based _userId; nothing
        /// here links _userIdGuid to _userId.
        /// </summary>
        private Guid? _assignedToGuid;
        private Guid? _userIdGuid;
        private decimal _taxRate;
        private decimal _insurancePremiumtax;
        private decimal _commissionRate;
        private decimal _commissionValue;
        private decimal _policyFeeAmount;
        private bool _IsPolicyPurchased;
        private decimal? _cardFees;
        /// <summary>
        /// _exchangeRate defaults to 0m until assigned, so any product taken with it before a value
        /// is set comes out as 0.
        /// </summary>
        private decimal _exchangeRate;
        private bool _AllowSAExceedLimit;
        private bool _IsReferred;

        /// <summary>
        /// Sign-upgrade details are held as plain values; the flag, cost and text fields are not
        /// checked against each other here.
        /// </summary>
        private bool _IsUpgradeSignChecked;
        private bool _IsCancel;
        private int _SignPackageVersionId;
        private decimal _SignCost;
        private string _UpgradeSignPrizeDescription;
        private string _UpgradeSignSponsorsName;
        private string _UpgradeSignSponsorsImagesPath;
        private string _UpgradeSignSponsorsLogoFileName;
        private string _UpgradeSignSponsorsImageFileName;

        /// <summary>
        /// The two upload arrays hold raw bytes and default to null; the property getters hand back
        /// the stored array itself, so changing its elements through a getter changes this object's
        /// content.
        /// </summary>
        private byte[] _UpgradeSignUploadLogoArray;
        private byte[] _UpgradeSignUploadImageArray;
        /// <summary>
        /// Fields with the SE prefix are plain strings and a date kept alongside the rest;
        /// _SEEventDate, like the other DateTime fields, reads as DateTime.MinValue when unset.
        /// </summary>
        private string _SEFirstName;
        private string _SELastName;
        private string _SEEmailTo;
        private DateTime _SEEventDate;
        private string _SEEmailFrom;
        private string _SEEmailSubject;
        private string _SEEmailCC;
        private bool _IsSignOrderCompleted;
        private bool _IsUpgradeSignPack;
        private DateTime _UpgradeSignCreatedDate;
        private string _searchEmailID;

        private string _insuredEmailID;

        private string _quotationIds;

        #endregion

        #region Public Members
        #region Refactoring Code



        /// <summary>
        /// Exposes the stored payment customer by reference; assigning null clears it and the
        /// getter then returns null.
        /// </summary>
        public HoleInOneCommon.DataObjects.PaymentGateway.PaymentCustomer objPaymentCustomer
        {
            get
            {
                return this.paymentCustomer;
            }
            set
            {
                this.paymentCustomer = value;
            }
        }
        /// <summary>
        /// email is an auto-property with no backing field of its own here; it is stored
        /// independently of searchEmailID and insuredEmailID.
        /// </summary>
        public string email { get; set; }
        #endregion
        /// <summary>
        /// Each ...Obj property gets or replaces the whole question object; replacing one does not
        /// copy values from the previous instance.
        /// </summary>
        public GeneralQuestion generalQuestionObj
        {
            get
            {
                return this.generalQuestion;
            }
            set
            {
                this.generalQuestion = value;
            }
        }

        public EventQuestion eventQuestionObj
        {
            get
            {
                return this.eventQuestion;
            }
            set
            {
                this.eventQuestion = value;
            }
        }

        public PublicLiabilityQuestion publicLiabilityQuestionObj
        {
            get
            {
                return this.publicLiabilityQuestion;
            }
            set
            {
                this.publicLiabilityQuestion = value;
            }
        }

        public FireworkAdditionalEventQuestion fireworkAdditionalEventObj
        {
            get
            {
                return this.fireworkAdditionalEventQuestion;
            }
            set
            {
                this.fireworkAdditionalEventQuestion = value;
            }
        }
        public EmployerLiabilityQuestion employerLiabilityQuestionObj
        {
            get
            {
                return this.employerLiabilityQuestion;
            }
            set
            {
                this.employerLiabilityQuestion = value;
            }
        }

        public CancellationLiabilityQuestion cancellationLiabilityQuestionObj
        {
            get
            {
                return this.cancellationLiabilityQuestion;
            }
            set
            {
                this.cancellationLiabilityQuestion = value;
            }
        }

        public PropertyLiabilityQuestion propertyLiabilityQuestionObj
        {
            get
            {
                return this.propertyLiabilityQuestion;
            }
            set
            {
                this.propertyLiabilityQuestion = value;
            }
        }

        /// <summary>
        /// holeInOneObj and entryListObj store references to the window data objects; two
        /// transactions given the same instance share it, so changes made through one are seen
        /// through the other.
        /// </summary>
        public HoleInOneCommon.DataObjects.Windows.HoleInOne holeInOneObj
        {
            get
            {
                return this.holeInOne;
            }
            set
            {
                this.holeInOne = value;
            }
        }

        public HoleInOneCommon.DataObjects.Windows.EntryList entryListObj
        {
            get
            {
                return this.entryList;
            }
            set
            {
                this.entryList = value;
            }
        }

        /// <summary>
        /// Returns whatever text was last assigned, including null, with no conversion.
        /// </summary>
        public string XmlNonAppearanceString
        {
            get
            {
                return _XmlNonAppearanceString;
            }
            set
            {
                _XmlNonAppearanceString = value;
            }
        }

        public string XmlReferral
        {
            get
            {
                return _XmlReferral;
            }
            set
            {
                _XmlReferral = value;
            }
        }

        /// <summary>
        /// IsLiveQuotes is a plain flag that defaults to false; nothing here sets it from other
        /// state.
        /// </summary>
        public bool IsLiveQuotes
        {
            get
            {
                return _IsLiveQuotes;
            }
            set
            {
                _IsLiveQuotes = value;
            }
        }

        public string XmlSpecialConditions
        {
            get
            {
                return _XmlSpecialConditions;
            }
            set
            {
                _XmlSpecialConditions = value;
            }
        }

        /// <summary>
        /// Pass-through to _quotationId; because the type is int, 0 is what an unassigned quotation
        /// reports.
        /// </summary>
        public int quotationId
        {
            get { return _quotationId; }
            set { _quotationId = value; }
        }

        public string quotationNo
        {
            get { return _quotationNo; }
            set { _quotationNo = value; }
        }

        public string copiedFrom
        {
            get { return _copiedFrom; }
            set { _copiedFrom = value; }
        }

        /// <summary>
        /// ReissueOldQuotationNo and copiedFrom are free-text references to other quotations held
        /// as strings; nothing here checks that they match any _quotationNo.
        /// </summary>
        public string ReissueOldQuotationNo
        {
            get { return _ReissueOldQuotationNo; }
            set { _ReissueOldQuotationNo = value; }
        }

        public int policyMasterId
        {
            get { return _policyMasterId; }
            set { _policyMasterId = value; }
        }

        /// <summary>
        /// Returns null when no user id was set; callers reading .Value must check HasValue first.
        /// </summary>
        public int? userId
        {
            get { return _userId; }
            set { _userId = value; }
        }

        /// <summary>
        /// Getter returns DateTime.MinValue for a quotation whose date was never assigned.
        /// </summary>
        public DateTime quoteDate
        {
            get { return _quoteDate; }
            set { _quoteDate = value; }
        }

        public DateTime quoteValidDate
        {
            get { return _quoteValidDate; }
            set { _quoteValidDate = value; }
        }

        public bool isRenewed
        {
            get { return _isRenewed; }
            set { _isRenewed = value; }
        }

        /// <summary>
        /// A null group id means none was set; the getter does not fall back to any default group.
        /// </summary>
        public int? publicLiabilityGroup
        {
            get { return _publicLiabilityGroup; }
            set { _publicLiabilityGroup = value; }
        }

        public int? employerLiabilityGroup
        {
            get { return _employerLiabilityGroup; }
            set { _employerLiabilityGroup = value; }
        }

        public int? propertyLiabilityGroup
        {
            get { return _propertyLiabilityGroup; }
            set { _propertyLiabilityGroup = value; }
        }

        public int? cancellationLiabilityGroup
        {
            get { return _cancellationLiabilityGroup; }
            set { _cancellationLiabilityGroup = value; }
        }
        /// <summary>
        /// Cover selection flags default to false and can all be true together; no rule here limits
        /// how many covers are chosen.
        /// </summary>
        public bool isPublicLiability
        {
            get { return _isPublicLiability; }
            set { _isPublicLiability = value; }
        }

        public bool isEmployerLiability
        {
            get { return _isEmployerLiability; }
            set { _isEmployerLiability = value; }
        }

        public bool isPropertyLiability
        {
            get { return _isPropertyLiability; }
            set { _isPropertyLiability = value; }
        }

        public bool isCancellation
        {
            get { return _isCancellation; }
            set { _isCancellation = value; }
        }
        public bool isNonAppearance
        {
            get { return _isNonAppearance; }
            set { _isNonAppearance = value; }
        }

        public string publicLiabilityLevelOfCover
        {
            get { return _publicLiabilityLevelOfCover; }
            set { _publicLiabilityLevelOfCover = value; }
        }

        /// <summary>
        /// Nullable excess: reading an unassigned value gives null, not 0m.
        /// </summary>
        public decimal? publicLiabilityExcess
        {
            get { return _publicLiabilityExcess; }
            set { _publicLiabilityExcess = value; }
        }

        public decimal? publicLiabilityInsurancePremium
        {
            get { return _publicLiabilityInsurancePremium; }
            set { _publicLiabilityInsurancePremium = value; }
        }
        public string employerLiabilityLevelOfCover
        {
            get { return _employerLiabilityLevelOfCover; }
            set { _employerLiabilityLevelOfCover = value; }
        }

        public decimal? employerLiabilityExcess
        {
            get { return _employerLiabilityExcess; }
            set { _employerLiabilityExcess = value; }
        }

        public decimal? employerLiabilityInsurancePremium
        {
            get { return _employerLiabilityInsurancePremium; }
            set { _employerLiabilityInsurancePremium = value; }
        }

        public bool isCurrent
        {
            get { return _isCurrent; }
            set { _isCurrent = value; }
        }

        public bool isActive
        {
            get { return _isActive; }
            set { _isActive = value; }
        }

        public bool IsUnderWriterRefer
        {
            get { return _IsUnderWriterRefer; }
            set { _IsUnderWriterRefer = value; }
        }
        public bool IsCurrentForRerefer
        {
            get { return _IsCurrentForRerefer; }
            set { _IsCurrentForRerefer = value; }
        }

        public bool IsSubjectTo
        {
            get { return _IsSubjectTo; }
            set { _IsSubjectTo = value; }
        }

        /// <summary>
        /// insurancePremium, premiumTax and totalPayablePremium are each set by the caller; for
        /// example, setting insurancePremium to 100m leaves totalPayablePremium at whatever it held
        /// before, 0m on a new object.
        /// </summary>
        public decimal insurancePremium
        {
            get { return _insurancePremium; }
            set { _insurancePremium = value; }
        }

        public decimal premiumTax
        {
            get { return _premiumTax; }
            set { _premiumTax = value; }
        }

        public decimal totalPayablePremium
        {
            get { return _totalPayablePremium; }
            set { _totalPayablePremium = value; }
        }

        public int roleId
        {
            get { return _roleId; }
            set { _roleId = value; }
        }

        /// <summary>
        /// specialConditionId defaults to 0 and specialConditionDescription to null; the id and
        /// text are not looked up or matched here.
        /// </summary>
        public int specialConditionId
        {
            get { return _specialConditionId; }
            set { _specialConditionId = value; }
        }

        public string specialConditionDescription
        {
            get { return _specialConditionDescription; }
            set { _specialConditionDescription = value; }
        }

        /// <summary>
        /// Nullable Guid, so an unassigned value reads as null rather than Guid.Empty.
        /// </summary>
        public Guid? assignedToGuid
        {
            get { return _assignedToGuid; }
            set { _assignedToGuid = value; }
        }
        public Guid? userIdGuid
        {
            get { return _userIdGuid; }
            set { _userIdGuid = value; }
        }

        /// <summary>
        /// taxRate, insurancePremiumtax and premiumTax are three separate stored values; none is
        /// worked out from another in this class.
        /// </summary>
        public decimal taxRate
        {
            get { return _taxRate; }
            set { _taxRate = value; }
        }

        public decimal insurancePremiumtax
        {
            get { return _insurancePremiumtax; }
            set { _insurancePremiumtax = value; }
        }

        /// <summary>
        /// commissionValue is not derived from commissionRate; both are returned exactly as last
        /// assigned.
        /// </summary>
        public decimal commissionRate
        {
            get { return _commissionRate; }
            set { _commissionRate = value; }
        }
        public decimal commissionValue
        {
            get { return _commissionValue; }
            set { _commissionValue = value; }
        }

        public decimal policyFeeAmount
        {
            get { return _policyFeeAmount; }
            set { _policyFeeAmount = value; }
        }

        public bool IsPolicyPurchased
        {
            get { return _IsPolicyPurchased; }
            set { _IsPolicyPurchased = value; }
        }

        /// <summary>
        /// cardFees is nullable, so "no card fee recorded" is null while a recorded zero fee is 0m.
        /// </summary>
        public decimal? cardFees
        {
            get { return _cardFees; }
            set { _cardFees = value; }
        }

        /// <summary>
        /// Returns 0m until a rate is assigned.
        /// </summary>
        public decimal exchangeRate
        {
            get { return _exchangeRate; }
            set { _exchangeRate = value; }
        }

        /// <summary>
        /// AllowSAExceedLimit and IsReferred are plain flags defaulting to false with no side
        /// effects when set.
        /// </summary>
        public bool AllowSAExceedLimit
        {
            get { return _AllowSAExceedLimit; }
            set { _AllowSAExceedLimit = value; }
        }

        public bool IsReferred
        {
            get { return _IsReferred; }
            set { _IsReferred = value; }
        }

        /// <summary>
        /// IsUpgradeSignChecked, IsUpgradeSignPack and IsSignOrderCompleted are separate flags;
        /// setting one does not change the others.
        /// </summary>
        public bool IsUpgradeSignChecked
        {
            get { return _IsUpgradeSignChecked; }
            set { _IsUpgradeSignChecked = value; }
        }

        public bool IsCancel
        {
            get { return _IsCancel; }
            set { _IsCancel = value; }
        }

        public int SignPackageVersionId
        {
            get { return _SignPackageVersionId; }
            set { _SignPackageVersionId = value; }
        }

        /// <summary>
        /// SignCost defaults to 0m and is kept apart from insurancePremium and totalPayablePremium.
        /// </summary>
        public decimal SignCost
        {
            get { return _SignCost; }
            set { _SignCost = value; }
        }

        public string UpgradeSignPrizeDescription
        {
            get { return _UpgradeSignPrizeDescription; }
            set { _UpgradeSignPrizeDescription = value; }
        }

        public string UpgradeSignSponsorsName
        {
            get { return _UpgradeSignSponsorsName; }
            set { _UpgradeSignSponsorsName = value; }
        }

        /// <summary>
        /// The images path and the two file names are stored as given; nothing here joins them into
        /// a full path or checks that the files exist.
        /// </summary>
        public string UpgradeSignSponsorsImagesPath
        {
            get { return _UpgradeSignSponsorsImagesPath; }
            set { _UpgradeSignSponsorsImagesPath = value; }
        }

        public string UpgradeSignSponsorsLogoFileName
        {
            get { return _UpgradeSignSponsorsLogoFileName; }
            set { _UpgradeSignSponsorsLogoFileName = value; }
        }

        public string UpgradeSignSponsorsImageFileName
        {
            get { return _UpgradeSignSponsorsImageFileName; }
            set { _UpgradeSignSponsorsImageFileName = value; }
        }

        /// <summary>
        /// Returns the stored array instance itself, or null when none was assigned.
        /// </summary>
        public byte[] UpgradeSignUploadLogoArray
        {
            get { return _UpgradeSignUploadLogoArray; }
            set { _UpgradeSignUploadLogoArray = value; }
        }

        public byte[] UpgradeSignUploadImageArray
        {
            get { return _UpgradeSignUploadImageArray; }
            set { _UpgradeSignUploadImageArray = value; }
        }

        public string SEFirstName
        {
            get { return _SEFirstName; }
            set { _SEFirstName = value; }
        }

        public string SELastName
        {
            get { return _SELastName; }
            set { _SELastName = value; }
        }

        public string SEEmailTo
        {
            get { return _SEEmailTo; }
            set { _SEEmailTo = value; }
        }

        /// <summary>
        /// Unset event dates read as DateTime.MinValue.
        /// </summary>
        public DateTime SEEventDate
        {
            get { return _SEEventDate; }
            set { _SEEventDate = value; }
        }

        public string SEEmailFrom
        {
            get { return _SEEmailFrom; }
            set { _SEEmailFrom = value; }
        }

        public string SEEmailSubject
        {
            get { return _SEEmailSubject; }
            set { _SEEmailSubject = value; }
        }

        public string SEEmailCC
        {
            get { return _SEEmailCC; }
            set { _SEEmailCC = value; }
        }

        public bool IsSignOrderCompleted
        {
            get { return _IsSignOrderCompleted; }
            set { _IsSignOrderCompleted = value; }
        }

        public bool IsUpgradeSignPack
        {
            get { return _IsUpgradeSignPack; }
            set { _IsUpgradeSignPack = value; }
        }

        /// <summary>
        /// UpgradeSignCreatedDate is not stamped automatically; it keeps whatever value the caller
        /// assigns.
        /// </summary>
        public DateTime UpgradeSignCreatedDate
        {
            get { return _UpgradeSignCreatedDate; }
            set { _UpgradeSignCreatedDate = value; }
        }

        public string searchEmailID
        {
            get { return _searchEmailID; }
            set { _searchEmailID = value; }
        }

        public string insuredEmailID
        {
            get { return _insuredEmailID; }
            set { _insuredEmailID = value; }
        }

        /// <summary>
        /// quotationIds is a single string distinct from the int quotationId; any separator or
        /// format inside it is not interpreted here.
        /// </summary>
        public string quotationIds
        {
            get { return _quotationIds; }
            set { _quotationIds = value; }
        }

        #region Hole In One Offline

        /// <summary>
        /// The offline members are auto-properties with the same default rules: strings start null,
        /// ints 0 and bools false.
        /// </summary>
        public string certificateNo { get; set; }
        public int venueCountryId { get; set; }
        public bool isCancelQuote { get; set; }
        public bool isOfflinePayment { get; set; }
        public bool isOfflineUpgradePayment { get; set; }
        /// <summary>
        /// underwriterOfflineUpgradeApproved is held as a string, not a bool, so its content is
        /// whatever text the caller stores.
        /// </summary>
        public string underwriterOfflineUpgradeApproved { get; set; }
        public bool isOfflineEmailSend { get; set; }
        public string insuredCompany { get; set; }
        public string insuredAddress1 { get; set; }
        public string insuredAddress2 { get; set; }
        public string insuredAddress3 { get; set; }
        public string insuredCity { get; set; }
        public string insuredCounty { get; set; }
        public string insuredPostcode { get; set; }
        /// <summary>
        /// coverGroupId and insuredCountryId are non-nullable, so unlike the liability group ids
        /// they report 0 when unset.
        /// </summary>
        public int coverGroupId { get; set; }
        public int insuredCountryId { get; set; }
        public string employeeReferenceNumber { get; set; }
        /// <summary>
        /// These two are nullable bools with three states: null for not answered, plus true and
        /// false.
        /// </summary>
        public bool? isCategoryFirework { get; set; }
        public bool? isRiskAssessmentProduced { get; set; }

        #endregion
        #endregion
    }
}
