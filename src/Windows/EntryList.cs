/*
 * Holds the values of one entry in settable properties and moves them to and from the database
 * through stored procedures, using the Enterprise Library Database object. Callers fill the
 * properties first, then call a method. CreateUpdateEntryDetails sends the fullest set of values
 * and writes the id the procedure reports into newEntryId. SaveWebEntryDetails and
 * UpdateWebEntryDetails send smaller subsets. DeleteEntryDetails and GetEntryDetailsById key on
 * entryId, and PopulateEntry keys on declarationId. Each method that takes a TransactionManager
 * uses that manager's Database and open transaction when one is given, and otherwise works through
 * a Database created from the configured connection name.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Windows.Forms;
using System.Data.SqlTypes;
using System.Data.SqlClient;

using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects.Windows
{
	/// <summary>
	/// An instance keeps no connection or command between calls. Each method builds a new command
	/// from the property values at the moment of the call, so a property changed after a call only
	/// affects later calls. The only property any method writes back is newEntryId, which
	/// CreateUpdateEntryDetails sets.
	/// </summary>
	public class EntryList
	{
        #region "Fields and Properties Declaration - Members / Attributes - Data Transfer Objects - DTO"

        private int? m_entryId;
        public int? entryId
        {
            get
            {
                return this.m_entryId;
            }
            set
            {
                this.m_entryId = value;
            }
        }

        private bool m_isFromCreditDebitCancel;
        public bool isFromCreditDebitCancel
        {
            get
            {
                return this.m_isFromCreditDebitCancel;
            }
            set
            {
                this.m_isFromCreditDebitCancel = value;
            }
        }

        private int? m_newEntryId;
        public int? newEntryId
        {
            get
            {
                return this.m_newEntryId;
            }
            set
            {
                this.m_newEntryId = value;
            }
        }

        private string m_entryNum;
        public string entryNum
        {
            get { return m_entryNum; }
            set { m_entryNum = value; }
        }

        /// <summary>
        /// Sent by every method here except DeleteEntryDetails. PopulateEntry uses it as its only
        /// key, while GetEntryDetailsById sends it alongside entryId.
        /// </summary>
        private int m_declarationId;
        public int declarationId
        {
            get { return m_declarationId; }
            set { m_declarationId = value; }
        }

        /// <summary>
        /// Not nullable, so an entry that never sets it still sends DateTime.MinValue (year 1),
        /// which lies below the earliest date a SQL Server datetime parameter accepts. The call
        /// then fails before reaching the procedure, so all three save methods need this set to a
        /// real date.
        /// </summary>
        private DateTime m_creationDate;
        public DateTime creationDate
        {
            get { return m_creationDate; }
            set { m_creationDate = value; }
        }

        /// <summary>
        /// Like creationDate, this cannot be null. CreateUpdateEntryDetails is the only method that
        /// sends it and needs it set to a real date. QuotationDate, ConfirmationDate and
        /// PolicyIssueDate below are nullable and may stay empty.
        /// </summary>
        private DateTime m_OrderDate;
        public DateTime OrderDate
        {
            get { return m_OrderDate; }
            set { m_OrderDate = value; }
        }

        private DateTime? m_QuotationDate;
        public DateTime? QuotationDate
        {
            get { return m_QuotationDate; }
            set { m_QuotationDate = value; }
        }

        private DateTime? m_ConfirmationDate;
        public DateTime? ConfirmationDate
        {
            get { return m_ConfirmationDate; }
            set { m_ConfirmationDate = value; }
        }

        private DateTime? m_PolicyIssueDate;
        public DateTime? PolicyIssueDate
        {
            get { return m_PolicyIssueDate; }
            set { m_PolicyIssueDate = value; }
        }

        private int m_entryTypeId;
        public int entryTypeId
        {
            get { return m_entryTypeId; }
            set { m_entryTypeId = value; }
        }

        private string m_entryType;
        public string entryType
        {
            get { return m_entryType; }
            set { m_entryType = value; }
        }

        private int m_countryId;
        public int countryId
        {
            get { return m_countryId; }
            set { m_countryId = value; }
        }
        private int m_currencyId;
        public int currencyId
        {
            get { return m_currencyId; }
            set { m_currencyId = value; }
        }
        private int m_TransactionCurrencyId;
        public int TransactionCurrencyId
        {
            get { return m_TransactionCurrencyId; }
            set { m_TransactionCurrencyId = value; }
        }
        /// <summary>
        /// Held as a double. CreateUpdateEntryDetails sends it as DbType.Double, while
        /// SaveWebEntryDetails and UpdateWebEntryDetails send the same value as DbType.Decimal, so
        /// the two paths hand the procedures different types for one rate.
        /// </summary>
        private double m_exchangeRate;
        public double exchangeRate
        {
            get { return m_exchangeRate; }
            set { m_exchangeRate = value; }
        }

        /// <summary>
        /// Sent only by CreateUpdateEntryDetails, as DbType.Double. EURExchangeRate further down is
        /// a nullable decimal, so the USD and EUR rates travel with different types and different
        /// null rules.
        /// </summary>
        private double m_USDexchangeRate;
        public double USDexchangeRate
        {
            get { return m_USDexchangeRate; }
            set { m_USDexchangeRate = value; }
        }

        private int m_EarntPremiumMonths;
        public int EarntPremiumMonths
        {
            get { return m_EarntPremiumMonths; }
            set { m_EarntPremiumMonths = value; }
        }

        /// <summary>
        /// Sent by all three save methods as given. No premium arithmetic takes place in this
        /// class; tax, commission and totals are set by the caller alongside it.
        /// </summary>
        private decimal m_premium;
        public decimal premium
        {
            get { return m_premium; }
            set { m_premium = value; }
        }

        private bool m_settled;
        public bool settled
        {
            get { return m_settled; }
            set { m_settled = value; }
        }

        /// <summary>
        /// taxAmount is not derived from taxRate and premium here; both are sent as the caller set
        /// them. UpdateWebEntryDetails sends taxRate but not taxAmount, while the other two save
        /// methods send both.
        /// </summary>
        private decimal m_taxRate;
        public decimal taxRate
        {
            get { return m_taxRate; }
            set { m_taxRate = value; }
        }

        private decimal m_taxAmount;
        public decimal taxAmount
        {
            get { return m_taxAmount; }
            set { m_taxAmount = value; }
        }

        //Tax Adjust
        private bool m_chkTaxDuetoUW;
        public bool chkTaxDuetoUW
        {
            get { return m_chkTaxDuetoUW; }
            set { m_chkTaxDuetoUW = value; }
        }

        private decimal m_taxAmountDuetoUW;
        public decimal taxAmountDuetoUW
        {
            get { return m_taxAmountDuetoUW; }
            set { m_taxAmountDuetoUW = value; }
        }

        /// <summary>
        /// Sent by CreateUpdateEntryDetails and SaveWebEntryDetails. UpdateWebEntryDetails leaves
        /// it out, even though it does send taxAmountDuetoUW.
        /// </summary>
        private decimal m_taxAmountDue;
        public decimal taxAmountDue
        {
            get { return m_taxAmountDue; }
            set { m_taxAmountDue = value; }
        }

        private decimal m_TaxonInsurerRate;
        public decimal TaxonInsurerRate
        {
            get { return m_TaxonInsurerRate; }
            set { m_TaxonInsurerRate = value; }
        }

        private decimal m_TaxonInsurerAmount;
        public decimal TaxonInsurerAmount
        {
            get { return m_TaxonInsurerAmount; }
            set { m_TaxonInsurerAmount = value; }
        }

        //Adjust
        private bool m_ChkTaxonInsurersduetoUW;
        public bool ChkTaxonInsurersduetoUW
        {
            get { return m_ChkTaxonInsurersduetoUW; }
            set { m_ChkTaxonInsurersduetoUW = value; }
        }


        private decimal m_TaxonInsurerDuetoUW;
        public decimal TaxonInsurerDuetoUW
        {
            get { return m_TaxonInsurerDuetoUW; }
            set { m_TaxonInsurerDuetoUW = value; }
        }

        // Policy Fee
        private int m_policyFeeId;
        /// <summary>
        /// Sent by all three save methods. policyFeeAmount further down goes with
        /// CreateUpdateEntryDetails and SaveWebEntryDetails only.
        /// </summary>
        public int policyFeeId
        {
            get { return m_policyFeeId; }
            set { m_policyFeeId = value; }
        }

        private string m_policyFee;
        public string policyFee
        {
            get { return m_policyFee; }
            set { m_policyFee = value; }
        }

        private decimal m_policyFeeAmount;
        public decimal policyFeeAmount
        {
            get { return m_policyFeeAmount; }
            set { m_policyFeeAmount = value; }
        }

        /// <summary>
        /// commissionRate and commissionAmount go to CreateUpdateEntryDetails and
        /// SaveWebEntryDetails, and UpdateWebEntryDetails sends neither. The amount is stored as
        /// given, not computed from the rate in this class.
        /// </summary>
        private decimal m_commissionRate;
        public decimal commissionRate
        {
            get { return m_commissionRate; }
            set { m_commissionRate = value; }
        }

        private decimal m_commissionAmount;
        public decimal commissionAmount
        {
            get { return m_commissionAmount; }
            set { m_commissionAmount = value; }
        }

        /// <summary>
        /// introducerRate and introducerAmount are sent only by CreateUpdateEntryDetails. As with
        /// commission, the amount is not derived from the rate here.
        /// </summary>
        private decimal m_introducerRate;
        public decimal introducerRate
        {
            get { return m_introducerRate; }
            set { m_introducerRate = value; }
        }

        private decimal m_introducerAmount;
        public decimal introducerAmount
        {
            get { return m_introducerAmount; }
            set { m_introducerAmount = value; }
        }

        // Additional
        private int m_additionalPaymentId;
        /// <summary>
        /// Sent by all three save methods, each time together with additionalPaymentAmount.
        /// </summary>
        public int additionalPaymentId
        {
            get { return m_additionalPaymentId; }
            set { m_additionalPaymentId = value; }
        }

        private string m_additionalFee;
        public string additionalFee
        {
            get { return m_additionalFee; }
            set { m_additionalFee = value; }
        }

        private decimal m_additionalPaymentAmount;
        public decimal additionalPaymentAmount
        {
            get { return m_additionalPaymentAmount; }
            set { m_additionalPaymentAmount = value; }
        }

        private decimal m_totalDuetoFENNORO;
        /// <summary>
        /// Sent by CreateUpdateEntryDetails and SaveWebEntryDetails, not by UpdateWebEntryDetails.
        /// Nothing in this class sums it from the other amounts.
        /// </summary>
        public decimal totalDuetoFENNORO
        {
            get { return m_totalDuetoFENNORO; }
            set { m_totalDuetoFENNORO = value; }
        }

        private int m_SignPackageVersionId;
        /// <summary>
        /// Sent with SignCost only by CreateUpdateEntryDetails. Being a plain int, an id that was
        /// never set goes as 0 rather than null.
        /// </summary>
        public int SignPackageVersionId
        {
            get { return m_SignPackageVersionId; }
            set { m_SignPackageVersionId = value; }
        }

        private decimal m_SignCost;
        public decimal SignCost
        {
            get { return m_SignCost; }
            set { m_SignCost = value; }
        }

        private decimal m_TotalInsuranceDue;
        /// <summary>
        /// Sent only by CreateUpdateEntryDetails. Like the other totals, it is taken exactly as the
        /// caller set it.
        /// </summary>
        public decimal TotalInsuranceDue
        {
            get { return m_TotalInsuranceDue; }
            set { m_TotalInsuranceDue = value; }
        }

        private DateTime? m_paymentDueDate;
        /// <summary>
        /// Nullable, unlike creationDate, so all three save methods can send it while it is still
        /// unset.
        /// </summary>
        public DateTime? paymentDueDate
        {
            get
            {
                return m_paymentDueDate;
            }
            set
            {
                m_paymentDueDate = value;
            }
        }

        private bool m_premiumPaymentWarrenty;
        public bool premiumPaymentWarrenty
        {
            get
            {
                return m_premiumPaymentWarrenty;
            }
            set
            {
                m_premiumPaymentWarrenty = value;
            }
        }

        private decimal? m_cancellationAmount;
        /// <summary>
        /// This amount and the nullable cover amounts after it use decimal?, so a cover that was
        /// never entered stays null instead of reading as 0. All of them are passed to the
        /// procedures as DbType.Decimal.
        /// </summary>
        public decimal? cancellationAmount
        {
            get
            {
                return m_cancellationAmount;
            }
            set
            {
                m_cancellationAmount = value;
            }
        }

        private decimal? m_allRisksAmount;
        public decimal? allRisksAmount
        {
            get
            {
                return m_allRisksAmount;
            }
            set
            {
                m_allRisksAmount = value;
            }
        }

        private decimal? m_terrorismAmount;
        public decimal? terrorismAmount
        {
            get
            {
                return m_terrorismAmount;
            }
            set
            {
                m_terrorismAmount = value;
            }
        }

        private decimal? m_publicLiabilityAmount;
        public decimal? publicLiabilityAmount
        {
            get
            {
                return m_publicLiabilityAmount;
            }
            set
            {
                m_publicLiabilityAmount = value;
            }
        }

        private decimal? m_employersLiabilityAmount;
        public decimal? employersLiabilityAmount
        {
            get
            {
                return m_employersLiabilityAmount;
            }
            set
            {
                m_employersLiabilityAmount = value;
            }
        }

        private decimal? m_nationalMourning;
        public decimal? nationalMourning
        {
            get
            {
                return m_nationalMourning;
            }
            set
            {
                m_nationalMourning = value;
            }
        }

        private decimal? m_communicableDiseases;
        public decimal? communicableDiseases
        {
            get
            {
                return m_communicableDiseases;
            }
            set
            {
                m_communicableDiseases = value;
            }
        }

        private decimal? m_aggregate;
        /// <summary>
        /// Sent by CreateUpdateEntryDetails and SaveWebEntryDetails but not by
        /// UpdateWebEntryDetails, so the web update passes no aggregate at all.
        /// </summary>
        public decimal? aggregate
        {
            get
            {
                return m_aggregate;
            }
            set
            {
                m_aggregate = value;
            }
        }

        private decimal? m_nonAppearanceAmount;
        public decimal? nonAppearanceAmount
        {
            get
            {
                return m_nonAppearanceAmount;
            }
            set
            {
                m_nonAppearanceAmount = value;
            }
        }

        private decimal? m_contractBonusAmount;
        public decimal? contractBonusAmount
        {
            get
            {
                return m_contractBonusAmount;
            }
            set
            {
                m_contractBonusAmount = value;
            }
        }

        private decimal? m_cyber;
        public decimal? cyber
        {
            get
            {
                return m_cyber;
            }
            set
            {
                m_cyber = value;
            }
        }

        private decimal? m_revision;
        public decimal? revision
        {
            get
            {
                return m_revision;
            }
            set
            {
                m_revision = value;
            }
        }

        private decimal? m_property;
        public decimal? property
        {
            get
            {
                return m_property;
            }
            set
            {
                m_property = value;
            }
        }

        private decimal? m_wind;
        public decimal? wind
        {
            get
            {
                return m_wind;
            }
            set
            {
                m_wind = value;
            }
        }

        private decimal? m_NCBR;
        public decimal? NCBR
        {
            get
            {
                return m_NCBR;
            }
            set
            {
                m_NCBR = value;
            }
        }

        private decimal? m_Earthquake;
        public decimal? Earthquake
        {
            get
            {
                return m_Earthquake;
            }
            set
            {
                m_Earthquake = value;

            }
        }

        private decimal? m_Prize;
        public decimal? Prize
        {
            get
            {
                return m_Prize;
            }
            set
            {
                m_Prize = value;

            }
        }

        private decimal? m_AssetProtection;
        public decimal? AssetProtection
        {
            get
            {
                return m_AssetProtection;
            }
            set
            {
                m_AssetProtection = value;
            }
        }

        private int m_RiskCodeId;
        /// <summary>
        /// RiskCodeId, ProductCodeId and LloydRiskCodeId are plain ints sent only by
        /// CreateUpdateEntryDetails. Any of them left unset goes as 0.
        /// </summary>
        public int RiskCodeId
        {
            get
            {
                return m_RiskCodeId;
            }
            set
            {
                m_RiskCodeId = value;
            }
        }
        private int m_ProductCodeId;
        public int ProductCodeId
        {
            get { return m_ProductCodeId; }
            set { m_ProductCodeId = value; }
        }

        private int m_LloydRiskCodeId;
        public int LloydRiskCodeId
        {
            get { return m_LloydRiskCodeId; }
            set { m_LloydRiskCodeId = value; }
        }
        private int m_CancellationId;
        public int CancellationId
        {
            get
            {
                return m_CancellationId;
            }
            set
            {
                m_CancellationId = value;
            }
        }

        private DateTime? m_CancellationDate;
        public DateTime? CancellationDate
        {
            get
            {
                return m_CancellationDate;
            }
            set
            {
                m_CancellationDate = value;
            }
        }

        private string m_Comment;

        public string Comment
        {
            get
            {
                return m_Comment;
            }
            set
            {
                m_Comment = value;
            }
        }


        private string m_instalmentNumber;
        /// <summary>
        /// Property that returns instalment number in string
        /// <example>CG12345 - 1</example>
        /// </summary>
        public string InstalmentNumber
        {
            get
            {
                return m_instalmentNumber;
            }
            set
            {
                m_instalmentNumber = value;
            }
        }


        private int m_UserId;

        public int UserId
        {
            get
            {
                return m_UserId;
            }
            set
            {
                m_UserId = value;
            }
        }

        private int m_quotationId;
        /// <summary>
        /// UpdateWebEntryDetails takes its own quotationId argument, which hides this property
        /// inside that method. The value set here is therefore not the one that method sends.
        /// </summary>
        public int quotationId
        {
            get
            {
                return m_quotationId;
            }
            set
            {
                m_quotationId = value;
            }
        }

        private int m_currentEntryId;
        public int currentEntryId
        {
            get
            {
                return m_currentEntryId;
            }
            set
            {
                m_currentEntryId = value;
            }
        }

        private int? m_TransactionType;
        public int? TransactionType
        {
            get
            {
                return m_TransactionType;
            }
            set
            {
                m_TransactionType = value;
            }
        }

        private decimal? m_EURExchangeRate;
        public decimal? EURExchangeRate
        {
            get
            {
                return m_EURExchangeRate;
            }
            set
            {
                m_EURExchangeRate = value;
            }
        }

        private decimal? m_TotalGWP;
        /// <summary>
        /// Sent only by CreateUpdateEntryDetails. Like the other totals, it is not computed in this
        /// class.
        /// </summary>
        public decimal? TotalGWP
        {
            get
            {
                return m_TotalGWP;
            }
            set
            {
                m_TotalGWP = value;
            }
        }

        //ExDedBasis

        private decimal? m_ExcessDeductible;
        public decimal? ExcessDeductible
        {
            get { return m_ExcessDeductible; }
            set { m_ExcessDeductible = value; }
        }

        private int? m_ExcessDedBasis;
        public int? ExcessDedBasis
        {
            get { return m_ExcessDedBasis; }
            set { m_ExcessDedBasis = value; }
        }

        private decimal? m_AHOnePerson;
        /// <summary>
        /// The AH amounts are sent only by CreateUpdateEntryDetails, each under a parameter with
        /// the same name as its property.
        /// </summary>
        public decimal? AHOnePerson
        {
            get { return m_AHOnePerson; }
            set { m_AHOnePerson = value; }
        }

        private decimal? m_AHDealth;
        public decimal? AHDealth
        {
            get { return m_AHDealth; }
            set { m_AHDealth = value; }
        }

        private decimal? m_AHPTDBenefit;
        public decimal? AHPTDBenefit
        {
            get { return m_AHPTDBenefit; }
            set { m_AHPTDBenefit = value; }
        }

        private decimal? m_AHTTDBenefit;
        public decimal? AHTTDBenefit
        {
            get { return m_AHTTDBenefit; }
            set { m_AHTTDBenefit = value; }
        }

        private decimal? m_AHMEBenefit;
        public decimal? AHMEBenefit
        {
            get { return m_AHMEBenefit; }
            set { m_AHMEBenefit = value; }
        }

        private int? m_APRAProductType;
        public int? APRAProductType
        {
            get { return m_APRAProductType; }
            set { m_APRAProductType = value; }
        }

        private int? m_SACoverTypeLevel1;
        public int? SACoverTypeLevel1
        {
            get { return m_SACoverTypeLevel1; }
            set { m_SACoverTypeLevel1 = value; }
        }

        private int? m_SACoverTypeLevel2;
        public int? SACoverTypeLevel2
        {
            get { return m_SACoverTypeLevel2; }
            set { m_SACoverTypeLevel2 = value; }
        }


        private int? m_SACoverTypeLevel3;
        public int? SACoverTypeLevel3
        {
            get { return m_SACoverTypeLevel3; }
            set { m_SACoverTypeLevel3 = value; }
        }
        private decimal? m_wildfire;
        /// <summary>
        /// wildfire, riotCivilCommotion and politicalViolence are sent only by
        /// CreateUpdateEntryDetails, near the end of its parameter list.
        /// </summary>
        public decimal? wildfire
        {
            get
            {
                return m_wildfire;
            }
            set
            {
                m_wildfire = value;
            }
        }

        private decimal? m_riotCivilCommotion;
        public decimal? riotCivilCommotion
        {
            get
            {
                return m_riotCivilCommotion;
            }
            set
            {
                m_riotCivilCommotion = value;
            }
        }

        private decimal? m_politicalViolence;
        public decimal? politicalViolence
        {
            get
            {
                return m_politicalViolence;
            }
            set
            {
                m_politicalViolence = value;
            }
        }

        #endregion

        #region "Entry Method"
        /// <summary>
        /// Method to Populate Entry Details
        ///</summary> 
        public DataTable PopulateEntry()
        {
            // Always works through a Database created from the configured connection name and
            // takes no TransactionManager, so it runs outside any transaction a caller may hold
            // open.
            try
            {
                DataTable datatable;

                Database database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spPopulateEntry");

                // declarationId is the only input. The result is whatever the procedure returns
                // for that declaration, not one entry picked by entryId.
                database.AddInParameter(command, "@DeclarationId", DbType.Int32, declarationId);


                // Only the first table of the returned DataSet is kept, and any further result
                // sets are dropped. If the procedure returns no result set, Tables[0] throws, and
                // the catch below wraps that like any database error.
                datatable = database.ExecuteDataSet(command).Tables[0];
                return datatable;
            }
            catch (Exception ex)
            {
                // Every failure, including a missing table, is rethrown as a plain Exception whose
                // message starts with fixed text and whose InnerException keeps the original.
                // Callers that look for SqlException must therefore inspect InnerException.
                string message = string.Format("Failed to Populate Entry in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// This method is used to Create or Update EntryDetails
        /// </summary>
        /// <param name="transactionManager">Transactionmanager</param>
        public void CreateUpdateEntryDetails(TransactionManager transactionManager)
        {
            // Builds one command carrying nearly every property and runs it inside the caller's
            // transaction when one is given. It then copies the @EntryIdOutput value into
            // newEntryId. Ints left unset go as 0, and the two non-nullable dates need real
            // values.
            try
            {
                // With a manager, its Database is used, so the command runs on the connection that
                // owns the transaction. Without one, a Database is created from the configured
                // connection name, and ExecuteNonQuery opens and closes its own connection.
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand command = database.GetStoredProcCommand("spCreateEntryDetails");

                // entryId may be null here. It is the @EntryId input and is separate from the
                // @EntryIdOutput output added next.
                database.AddInParameter(command, "@EntryId", DbType.Int32, entryId);


                // The output parameter is built as a SqlParameter and added straight to the
                // command's collection, which ties this call to a SQL Server command. Its
                // Direction is set to Output so the procedure's value can be read after execution.
                System.Data.SqlClient.SqlParameter sqlParameter = new System.Data.SqlClient.SqlParameter("@EntryIdOutput", newEntryId);
                // Int32 matches the Convert.ToInt32 used when the value is read back below.
                sqlParameter.DbType = DbType.Int32;
                sqlParameter.Direction = System.Data.ParameterDirection.Output;

                command.Parameters.Add(sqlParameter);

                database.AddInParameter(command, "@DeclarationId", DbType.Int32, declarationId);
                database.AddInParameter(command, "@CreationDate", DbType.DateTime, creationDate);
                database.AddInParameter(command, "@EntryTypeId", DbType.Int32, entryTypeId);
                database.AddInParameter(command, "@CountryId", DbType.Int32, countryId);
                // exchangeRate and, further down, USDexchangeRate go as DbType.Double on this
                // path, matching their double properties.
                database.AddInParameter(command, "@ExchangeRate", DbType.Double, exchangeRate);
                database.AddInParameter(command, "@EarntPremiumMonths", DbType.Int32, EarntPremiumMonths);
                database.AddInParameter(command, "@Premium", DbType.Decimal, premium);
                database.AddInParameter(command, "@Settled", DbType.Boolean, settled);
                database.AddInParameter(command, "@TaxRate", DbType.Decimal, taxRate);
                database.AddInParameter(command, "@TaxAmount", DbType.Decimal, taxAmount);

                //Tax Adjust
                database.AddInParameter(command, "@chkTaxDuetoUW", DbType.Boolean, chkTaxDuetoUW);
                database.AddInParameter(command, "@TaxAmountDuetoUW", DbType.Decimal, taxAmountDuetoUW);
                database.AddInParameter(command, "@TaxAmountDue", DbType.Decimal, taxAmountDue);

                database.AddInParameter(command, "@PolicyFeeId", DbType.Int32, policyFeeId);
                database.AddInParameter(command, "@PolicyFeeAmount", DbType.Decimal, policyFeeAmount);
                database.AddInParameter(command, "@CommissionRate", DbType.Decimal, commissionRate);
                database.AddInParameter(command, "@CommissionAmount", DbType.Decimal, commissionAmount);
                database.AddInParameter(command, "@AdditionalPaymentId", DbType.Int32, additionalPaymentId);
                database.AddInParameter(command, "@AdditionalPaymentAmount", DbType.Decimal, additionalPaymentAmount);
                database.AddInParameter(command, "@TotalDuetoFENNORO", DbType.Decimal, totalDuetoFENNORO);

                // paymentDueDate and the nullable amounts that follow may be null. The
                // non-nullable flags and ids beside them always carry a value, false or 0 when
                // unset.
                database.AddInParameter(command, "@PaymentDueDate", DbType.DateTime, paymentDueDate);
                database.AddInParameter(command, "@PremiumPaymentWarrenty", DbType.Boolean, premiumPaymentWarrenty);
                database.AddInParameter(command, "@CancellationAmount", DbType.Decimal, cancellationAmount);

                database.AddInParameter(command, "@AllRisksAmount", DbType.Decimal, allRisksAmount);

                database.AddInParameter(command, "@TerrorismAmount", DbType.Decimal, terrorismAmount);

                database.AddInParameter(command, "@PublicLiabilityAmount", DbType.Decimal, publicLiabilityAmount);

                database.AddInParameter(command, "@EmployersLiabilityAmount", DbType.Decimal, employersLiabilityAmount);

                database.AddInParameter(command, "@NationalMourning", DbType.Decimal, nationalMourning);

                database.AddInParameter(command, "@CommunicableDiseases", DbType.Decimal, communicableDiseases);

                database.AddInParameter(command, "@Aggregate", DbType.Decimal, aggregate);

                database.AddInParameter(command, "@NonAppearanceAmount", DbType.Decimal, nonAppearanceAmount);

                database.AddInParameter(command, "@ContractBonusAmount", DbType.Decimal, contractBonusAmount);

                database.AddInParameter(command, "@Cyber", DbType.Decimal, cyber);

                database.AddInParameter(command, "@Revision", DbType.Decimal, revision);

                database.AddInParameter(command, "@PropertyAmount", DbType.Decimal, property);
                // The four workflow dates are grouped here. OrderDate is a plain DateTime and must
                // hold a real date, while QuotationDate, ConfirmationDate and PolicyIssueDate may
                // be null.
                database.AddInParameter(command, "@QuotationDate", DbType.DateTime, QuotationDate);
                database.AddInParameter(command, "@OrderDate", DbType.DateTime, OrderDate);
                database.AddInParameter(command, "@ConfirmationOrderDate", DbType.DateTime, ConfirmationDate);
                database.AddInParameter(command, "@PolicyIssueDate", DbType.DateTime, PolicyIssueDate);
                database.AddInParameter(command, "@CurrencyId", DbType.Int32, currencyId);
                database.AddInParameter(command, "@TransactionCurrencyId", DbType.Int32, TransactionCurrencyId);
                database.AddInParameter(command, "@USDExchangeRate", DbType.Double, USDexchangeRate);

                database.AddInParameter(command, "@TaxOnInsurersRate", DbType.Decimal, TaxonInsurerRate);
                database.AddInParameter(command, "@TaxOnInsurersAmount", DbType.Decimal, TaxonInsurerAmount);

                database.AddInParameter(command, "@TaxOnInsurersUW", DbType.Boolean, ChkTaxonInsurersduetoUW);
                database.AddInParameter(command, "@TaxOnInsurersUWAmount", DbType.Decimal, TaxonInsurerDuetoUW);

                database.AddInParameter(command, "@TotalInsuranceDue", DbType.Decimal, TotalInsuranceDue);
                database.AddInParameter(command, "@CancellationId", DbType.Int32, CancellationId);
                database.AddInParameter(command, "@CancelledDate", DbType.DateTime, CancellationDate);

                database.AddInParameter(command, "@WindAmount", DbType.Decimal, wind);

                database.AddInParameter(command, "@EarthquakeAmount", DbType.Decimal, Earthquake);

                database.AddInParameter(command, "@NCBRAmount", DbType.Decimal, NCBR);

                database.AddInParameter(command, "@PrizeAmount", DbType.Decimal, this.Prize);

                database.AddInParameter(command, "@AssetProtectionAmount", DbType.Decimal, AssetProtection);

                database.AddInParameter(command, "@RiskCodeId", DbType.Int32, RiskCodeId);

                // Comment and InstalmentNumber are the only string inputs, both sent as
                // DbType.String.
                database.AddInParameter(command, "@Comments", DbType.String, Comment);

                database.AddInParameter(command, "@InstalmentNumber", DbType.String, InstalmentNumber);

                database.AddInParameter(command, "@UserId", DbType.Int32, UserId);

                database.AddInParameter(command, "@SignPackageVersionId", DbType.Int32, SignPackageVersionId);
                database.AddInParameter(command, "@SignCost", DbType.Decimal, SignCost);

                database.AddInParameter(command, "@ProductCodeId", DbType.Int32, ProductCodeId);

                //For Lloyd's Entry
                database.AddInParameter(command, "@LloydRiskCodeId", DbType.Int32, LloydRiskCodeId);

                database.AddInParameter(command, "@CurrentEntryId", DbType.Int32, currentEntryId);

                database.AddInParameter(command, "@TransactionTypeId", DbType.Int32, TransactionType);
                database.AddInParameter(command, "@EURExchangeRate", DbType.Decimal, EURExchangeRate);

                database.AddInParameter(command, "@TotalGWP", DbType.Decimal, TotalGWP);
                database.AddInParameter(command, "@ExcessDeductible", DbType.Decimal, ExcessDeductible);
                database.AddInParameter(command, "@ExcessDedBasisId", DbType.Int32, ExcessDedBasis);
                database.AddInParameter(command, "@AHOnePerson", DbType.Decimal, AHOnePerson);
                database.AddInParameter(command, "@AHDealth", DbType.Decimal, AHDealth);
                database.AddInParameter(command, "@AHPTDBenefit", DbType.Decimal, AHPTDBenefit);
                database.AddInParameter(command, "@AHTTDBenefit", DbType.Decimal, AHTTDBenefit);
                database.AddInParameter(command, "@AHMEBenefit", DbType.Decimal, AHMEBenefit);
                database.AddInParameter(command, "@APRAProductTypeId", DbType.Int32, APRAProductType);
                database.AddInParameter(command, "@SACoverTypeIdLevel1", DbType.Int32, SACoverTypeLevel1);
                database.AddInParameter(command, "@SACoverTypeIdLevel2", DbType.Int32, SACoverTypeLevel2);
                database.AddInParameter(command, "@SACoverTypeIdLevel3", DbType.Int32, SACoverTypeLevel3);

                database.AddInParameter(command, "@IntroducerRate", DbType.Decimal, introducerRate);
                database.AddInParameter(command, "@IntroducerAmount", DbType.Decimal, introducerAmount);
                database.AddInParameter(command, "@Wildfire", DbType.Decimal, wildfire);
                database.AddInParameter(command, "@RiotCivilCommotion", DbType.Decimal, riotCivilCommotion);
                database.AddInParameter(command, "@PoliticalViolence", DbType.Decimal, politicalViolence);
                database.AddInParameter(command, "@IsFromCreditDebitCancel", DbType.Boolean, isFromCreditDebitCancel);
                // IsOpen is checked before anything runs, so a manager whose transaction is not
                // open fails with a DataException and no command executes. The catch below then
                // wraps that DataException like any other failure.
                if (transactionManager != null)
                {
                    if (transactionManager.IsOpen)
                    {
                        database.ExecuteNonQuery(command, transactionManager.TransactionObject);
                        // Output values are only filled in after ExecuteNonQuery returns, so this
                        // read must follow the call. DBNull becomes 0, so a newEntryId of 0 means
                        // no id came back. Any other value goes through Convert.ToInt32: for
                        // example, a returned 1234 sets newEntryId to 1234.
                        newEntryId = command.Parameters["@EntryIdOutput"].Value == System.DBNull.Value ? 0 : Convert.ToInt32(command.Parameters["@EntryIdOutput"].Value);
                    }
                    else
                        throw new DataException("Transaction must be open before executing a query.");
                }
                else
                {
                    database.ExecuteNonQuery(command);
                    // Same read as in the transaction branch. Both branches set newEntryId, so a
                    // caller without a transaction also sees the fresh value.
                    newEntryId = command.Parameters["@EntryIdOutput"].Value == System.DBNull.Value ? 0 : Convert.ToInt32(command.Parameters["@EntryIdOutput"].Value);

                }
            }
            catch (Exception ex)
            {
                // The message says "Save" for every failure here, including the closed-transaction
                // case. The original exception is kept as InnerException.
                string message = string.Format("Failed to Save Entry Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }



        /// <summary>
        /// Method to Delete Entry
        /// </summary>
        /// <param name="transactionManager">TransactionManager</param>
        public int DeleteEntryDetails(TransactionManager transactionManager)
        {
            // Sends only entryId to the delete procedure and returns the number that
            // ExecuteNonQuery reports.
            try
            {
                int resultSet;
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spDeleteEntryDetails");

                database.AddInParameter(command, "@EntryId", DbType.Int32, entryId);

                database.AddOutParameter(command, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    // Only runs when the manager's transaction is open. Otherwise a DataException
                    // is thrown before the delete is sent.
                    if (transactionManager.IsOpen)
                        resultSet = database.ExecuteNonQuery(command, transactionManager.TransactionObject);
                    else
                        throw new DataException("Transaction must be open before executing a query.");
                }
                else
                {
                    // ExecuteNonQuery returns the row count the provider reports. SqlClient
                    // reports -1 when the procedure turns row counts off, so a -1 here does not by
                    // itself mean nothing was deleted.
                    resultSet = database.ExecuteNonQuery(command);
                }
                return resultSet;
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception without wrapping. Unlike the save methods, callers
                // receive the original exception type, such as SqlException or DataException,
                // directly.
                throw ex;
            }
        }

        /// <summary>
        /// Method to Get Entry Details By Id
        /// </summary>
        /// <param name="transactionManager">TransactionManager</param>
        public DataSet GetEntryDetailsById(TransactionManager transactionManager)
        {
            // Looks up one entry by entryId and declarationId together and returns every result
            // set the procedure produces, unlike PopulateEntry, which keeps only the first table.
            try
            {
                DataSet dataSet;
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spGetEntryDetailsById");

                database.AddInParameter(command, "@EntryId", DbType.Int32, entryId);
                database.AddInParameter(command, "@DeclarationId", DbType.Int32, declarationId);

                if (transactionManager != null)
                {
                    // Running inside the manager's transaction puts the query on that
                    // transaction's connection, so it can read rows written earlier in the same
                    // transaction.
                    if (transactionManager.IsOpen)
                        dataSet = database.ExecuteDataSet(command, transactionManager.TransactionObject);
                    else
                        throw new DataException("Transaction must be open before executing a query.");
                }
                else
                {
                    dataSet = database.ExecuteDataSet(command);
                }

                return dataSet;
            }
            catch (Exception ex)
            {
                // As in DeleteEntryDetails, the exception reaches the caller unwrapped and keeps
                // its original type.
                throw ex;
            }
        }


        /// <summary>
        /// This method is used to Create or Update EntryDetails
        /// </summary>
        /// <param name="transactionManager">Transactionmanager</param>
        public void SaveWebEntryDetails(TransactionManager transactionManager)
        {
            // Sends a smaller set than CreateUpdateEntryDetails: no entryId, no output parameter
            // and no chkTaxDuetoUW flag. newEntryId is left unchanged. The tax, commission, policy
            // fee, FENNORO total and aggregate values are included.
            try
            {
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand command = database.GetStoredProcCommand("spCreateEntryDetailsForWeb");

                database.AddInParameter(command, "@DeclarationId", DbType.Int32, declarationId);
                database.AddInParameter(command, "@CreationDate", DbType.DateTime, creationDate);
                database.AddInParameter(command, "@EntryTypeId", DbType.Int32, entryTypeId);
                database.AddInParameter(command, "@CountryId", DbType.Int32, countryId);
                // exchangeRate is a double but goes as DbType.Decimal here, so the provider
                // converts it to decimal before sending. CreateUpdateEntryDetails sends it as
                // Double instead.
                database.AddInParameter(command, "@ExchangeRate", DbType.Decimal, exchangeRate);
                database.AddInParameter(command, "@EarntPremiumMonths", DbType.Int32, EarntPremiumMonths);
                database.AddInParameter(command, "@Premium", DbType.Decimal, premium);
                database.AddInParameter(command, "@Settled", DbType.Boolean, settled);
                database.AddInParameter(command, "@TaxRate", DbType.Decimal, taxRate);
                database.AddInParameter(command, "@TaxAmount", DbType.Decimal, taxAmount);
                database.AddInParameter(command, "@TaxAmountDuetoUW", DbType.Decimal, taxAmountDuetoUW);
                database.AddInParameter(command, "@TaxAmountDue", DbType.Decimal, taxAmountDue);
                database.AddInParameter(command, "@PolicyFeeId", DbType.Int32, policyFeeId);
                database.AddInParameter(command, "@PolicyFeeAmount", DbType.Decimal, policyFeeAmount);
                database.AddInParameter(command, "@CommissionRate", DbType.Decimal, commissionRate);
                database.AddInParameter(command, "@CommissionAmount", DbType.Decimal, commissionAmount);
                database.AddInParameter(command, "@AdditionalPaymentId", DbType.Int32, additionalPaymentId);
                database.AddInParameter(command, "@AdditionalPaymentAmount", DbType.Decimal, additionalPaymentAmount);
                database.AddInParameter(command, "@TotalDuetoFENNORO", DbType.Decimal, totalDuetoFENNORO);
                database.AddInParameter(command, "@PaymentDueDate", DbType.DateTime, paymentDueDate);
                database.AddInParameter(command, "@PremiumPaymentWarrenty", DbType.Boolean, premiumPaymentWarrenty);
                database.AddInParameter(command, "@CancellationAmount", DbType.Decimal, cancellationAmount);
                database.AddInParameter(command, "@AllRisksAmount", DbType.Decimal, allRisksAmount);
                database.AddInParameter(command, "@TerrorismAmount", DbType.Decimal, terrorismAmount);
                database.AddInParameter(command, "@PublicLiabilityAmount", DbType.Decimal, publicLiabilityAmount);
                database.AddInParameter(command, "@EmployersLiabilityAmount", DbType.Decimal, employersLiabilityAmount);
                database.AddInParameter(command, "@NationalMourning", DbType.Decimal, nationalMourning);
                database.AddInParameter(command, "@CommunicableDiseases", DbType.Decimal, communicableDiseases);
                database.AddInParameter(command, "@Aggregate", DbType.Decimal, aggregate);
                database.AddInParameter(command, "@NonAppearanceAmount", DbType.Decimal, nonAppearanceAmount);
                database.AddInParameter(command, "@ContractBonusAmount", DbType.Decimal, contractBonusAmount);
                // property goes as @PropertyAmount and is the last value on this path. The dates
                // other than creationDate and paymentDueDate, and the risk codes, are not sent by
                // this method.
                database.AddInParameter(command, "@PropertyAmount", DbType.Decimal, property);

                // The same open-transaction rule as in the other methods applies. A closed
                // transaction raises a DataException, which the catch then wraps.
                if (transactionManager != null)
                {
                    if (transactionManager.IsOpen)
                        database.ExecuteNonQuery(command, transactionManager.TransactionObject);
                    else
                        throw new DataException("Transaction must be open before executing a query.");
                }
                else
                {
                    database.ExecuteNonQuery(command);
                }
            }
            catch (Exception ex)
            {
                // Failures are wrapped with the same "Save" message text as
                // CreateUpdateEntryDetails, so the message alone does not show which of the two
                // save methods failed.
                string message = string.Format("Failed to Save Entry Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// This method is used to Update EntryDetails
        /// </summary>
        /// <param name="transactionManager">Transactionmanager</param>
        public void UpdateWebEntryDetails(TransactionManager transactionManager, int quotationId)
        {
            // Keys the update on the quotationId argument rather than on entryId. It sends fewer
            // values than SaveWebEntryDetails, leaving out taxAmount, taxAmountDue,
            // policyFeeAmount, commissionRate, commissionAmount, totalDuetoFENNORO and aggregate.
            try
            {
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                System.Data.Common.DbCommand command = database.GetStoredProcCommand("spUpdateEntryDetailsForWeb");

                // The argument is sent here, because inside this method the name quotationId
                // refers to the argument, not the property.
                database.AddInParameter(command, "@QuotationId", DbType.Int32, quotationId);
                database.AddInParameter(command, "@DeclarationId", DbType.Int32, declarationId);
                database.AddInParameter(command, "@CreationDate", DbType.DateTime, creationDate);
                database.AddInParameter(command, "@EntryTypeId", DbType.Int32, entryTypeId);
                database.AddInParameter(command, "@CountryId", DbType.Int32, countryId);
                // As in SaveWebEntryDetails, the double exchangeRate is sent as DbType.Decimal.
                database.AddInParameter(command, "@ExchangeRate", DbType.Decimal, exchangeRate);
                database.AddInParameter(command, "@EarntPremiumMonths", DbType.Int32, EarntPremiumMonths);
                database.AddInParameter(command, "@Premium", DbType.Decimal, premium);
                database.AddInParameter(command, "@Settled", DbType.Boolean, settled);
                database.AddInParameter(command, "@TaxRate", DbType.Decimal, taxRate);
                database.AddInParameter(command, "@TaxAmountDuetoUW", DbType.Decimal, taxAmountDuetoUW);
                database.AddInParameter(command, "@PolicyFeeId", DbType.Int32, policyFeeId);
                database.AddInParameter(command, "@AdditionalPaymentId", DbType.Int32, additionalPaymentId);
                database.AddInParameter(command, "@AdditionalPaymentAmount", DbType.Decimal, additionalPaymentAmount);
                database.AddInParameter(command, "@PaymentDueDate", DbType.DateTime, paymentDueDate);
                database.AddInParameter(command, "@PremiumPaymentWarrenty", DbType.Boolean, premiumPaymentWarrenty);
                database.AddInParameter(command, "@CancellationAmount", DbType.Decimal, cancellationAmount);
                database.AddInParameter(command, "@AllRisksAmount", DbType.Decimal, allRisksAmount);
                database.AddInParameter(command, "@TerrorismAmount", DbType.Decimal, terrorismAmount);
                database.AddInParameter(command, "@PublicLiabilityAmount", DbType.Decimal, publicLiabilityAmount);
                database.AddInParameter(command, "@EmployersLiabilityAmount", DbType.Decimal, employersLiabilityAmount);
                database.AddInParameter(command, "@NationalMourning", DbType.Decimal, nationalMourning);
                database.AddInParameter(command, "@CommunicableDiseases", DbType.Decimal, communicableDiseases);
                database.AddInParameter(command, "@NonAppearanceAmount", DbType.Decimal, nonAppearanceAmount);
                database.AddInParameter(command, "@ContractBonusAmount", DbType.Decimal, contractBonusAmount);
                database.AddInParameter(command, "@PropertyAmount", DbType.Decimal, property);


                // Runs in the caller's open transaction when a manager is given. Otherwise it uses
                // a connection of its own.
                if (transactionManager != null)
                {
                    if (transactionManager.IsOpen)
                        database.ExecuteNonQuery(command, transactionManager.TransactionObject);
                    else
                        throw new DataException("Transaction must be open before executing a query.");
                }
                else
                {
                    database.ExecuteNonQuery(command);
                }
            }
            catch (Exception ex)
            {
                // The message says "update", which separates this method's failures from the two
                // save methods. The original exception stays in InnerException.
                string message = string.Format("Failed to update Entry Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }
        #endregion
    }
}
