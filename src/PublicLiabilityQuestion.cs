/*
 * Holds one set of public-liability questionnaire answers for a quotation and uses some of them to
 * look up premium data in the database. The properties are plain stores, and nothing is checked or
 * computed when they are set. GetPremiumDetails and GetFireworkPremiumDetails read selected
 * properties at call time, pass them as parameters to a stored procedure, and return whatever
 * DataSet the procedure produces. Callers must therefore set the relevant properties before
 * calling either method. Both methods can run inside a caller's open transaction or, when given
 * null, against a database built from the configured connection name.
 */
using Microsoft.Practices.EnterpriseLibrary.Data;
using System;
using System.Data;
using System.Data.Common;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
    /// <summary>
    ///Represent the PublicLiabilityQuestion object.
    /// </summary>
    public class PublicLiabilityQuestion
    {
        //Private varible declaration 
        private Int32 _publicLiabilityQuestionId;

        /// <summary>
        /// Key of the quotation these answers belong to; neither premium lookup sends it, so it has
        /// no effect on the premium query.
        /// </summary>
        private Int32 _quotationId;

        private Int32 _liabilityLevelId;

        /// <summary>
        /// Kept as text rather than a number, so this class never parses, compares or totals it;
        /// any conversion is left to whoever reads it.
        /// </summary>
        private String _publicLiabilitySumInsured;

        private Int32 _attendanceId;

        /// <summary>
        /// Text held alongside attendanceId; only the id is sent to the database, so changing this
        /// value alone leaves the premium lookup unchanged.
        /// </summary>
        private String _atendanceValue;

        /// <summary>
        /// Nullable flags such as this one keep null apart from false, a third state that plain
        /// Boolean fields like _isPublicLiabilityBouncyCastle cannot hold; plain Boolean fields
        /// read false until set.
        /// </summary>
        private System.Nullable<bool> _radPublicNotice;

        private Boolean _isPublicLiabilityBouncyCastle;

        private Boolean _isPublicLiabilityFairground;

        private Boolean _isPublicLiabilityMotorisedActivities;

        /// <summary>
        /// Nullable even though _isPublicLiabilityMotorisedActivities beside it is a plain Boolean,
        /// so this answer can stay null while that one is false or true.
        /// </summary>
        private System.Nullable<bool> _isPublicLiabilityMotorisedActivitiesStatic;

        private Boolean _isTemporarySeating;

        /// <summary>
        /// A missing capacity stays null and is therefore distinct from a capacity of 0.
        /// </summary>
        private System.Nullable<Int32> _temporarySeatingCapacity;

        private System.Nullable<bool> _isTemporarySeatingSurveyor;

        /// <summary>
        /// A nullable whole number rather than a yes/no flag, despite sitting among the flag
        /// fields.
        /// </summary>
        private System.Nullable<Int32> _publicLiabilitySuppliersPL;

        private Boolean _isCelebrities;

        /// <summary>
        /// Free text stored as given; no length, content or null check is made when it is set.
        /// </summary>
        private String _celebritiesInformation;

        private Boolean _isThirdPartyFirework;

        private Boolean _hasOwnInsurance;

        private System.Nullable<bool> _isYourStandGreaterThan40;

        private System.Nullable<bool> _isYouStallAreaGreaterThan20;

        private System.Nullable<bool> _isFirerAttendedEventLastTwoYear;

        private System.Nullable<bool> _isFirerAttendedPublicFireworkDisplaySafetyCourse;

        private System.Nullable<bool> _isFirerMadeClaim;

        /// <summary>
        /// Free text like _celebritiesInformation, stored without any check.
        /// </summary>
        private String _claimExplanation;

        private System.Nullable<bool> _isDTIRegulation;

        private System.Nullable<bool> _isCategoryFirework;

        private System.Nullable<bool> _isBS7114;

        private System.Nullable<bool> _isRiskAssessmentFirework;

        private System.Nullable<bool> _isRiskAssessmentProduced;

        private System.Nullable<bool> _isFirstAidProvided;

        /// <summary>
        /// Nothing in this class compares this value with _numberOfPermittedDays, so any pair of
        /// values, including actual days above permitted days, is accepted.
        /// </summary>
        private Int32 _numberofActualDays;

        /// <summary>
        /// Neither lookup writes this; the premium comes back inside the returned DataSet, and a
        /// caller has to copy it here itself.
        /// </summary>
        private Decimal _publicLiabilityPremium;

        private Int32 _numberOfPermittedDays;

        private Int32 _venueCountryId;

        private Int32 _insuredCountryId;

        private Int32 _eventTypeId;

        private Int32 _publicLiabilitytype;

        /// <summary>
        /// Like _publicLiabilityPremium, this value is never set by the lookup methods.
        /// </summary>
        private Decimal _publicLiabilityExcessPremium;

        private Int32 _policyMasterId;

        private Int32 _ddlThirdPartyFirewall;

        /// <summary>
        /// Read only by GetPremiumDetails; a null here becomes a null parameter value rather than
        /// false.
        /// </summary>
        private System.Nullable<bool> _isFireworkScheme;

        #region public varible declaration        
        /// <summary>
        ///publicLiabilityQuestionId field.
        /// </summary> 
        public Int32 publicLiabilityQuestionId
        {
            // Each property in this region passes straight through to its backing field, with no
            // validation, conversion or change notification, so every value, null included for the
            // String and Nullable ones, is stored as given.
            get
            {
                return this._publicLiabilityQuestionId;
            }
            set
            {
                this._publicLiabilityQuestionId = value;
            }
        }

        /// <summary>
        ///quotationId field.
        /// </summary> 
        public Int32 quotationId
        {
            get
            {
                return this._quotationId;
            }
            set
            {
                this._quotationId = value;
            }
        }

        /// <summary>
        ///liabilityLevelId field.
        /// </summary> 
        public Int32 liabilityLevelId
        {
            get
            {
                return this._liabilityLevelId;
            }
            set
            {
                this._liabilityLevelId = value;
            }
        }

        /// <summary>
        ///publicLiabilitySumInsured field.
        /// </summary> 
        public String publicLiabilitySumInsured
        {
            get
            {
                return this._publicLiabilitySumInsured;
            }
            set
            {
                this._publicLiabilitySumInsured = value;
            }
        }

        /// <summary>
        ///attendanceId field.
        /// </summary> 
        public Int32 attendanceId
        {
            get
            {
                return this._attendanceId;
            }
            set
            {
                this._attendanceId = value;
            }
        }

        /// <summary>
        ///atendanceValue field.
        /// </summary> 
        public String atendanceValue
        {
            get
            {
                return this._atendanceValue;
            }
            set
            {
                this._atendanceValue = value;
            }
        }

        /// <summary>
        ///radPublicNotice field.
        /// </summary> 
        public System.Nullable<bool> radPublicNotice
        {
            get
            {
                return this._radPublicNotice;
            }
            set
            {
                this._radPublicNotice = value;
            }
        }

        /// <summary>
        ///isPublicLiabilityBouncyCastle field.
        /// </summary> 
        public Boolean isPublicLiabilityBouncyCastle
        {
            get
            {
                return this._isPublicLiabilityBouncyCastle;
            }
            set
            {
                this._isPublicLiabilityBouncyCastle = value;
            }
        }

        /// <summary>
        ///isPublicLiabilityFairground field.
        /// </summary> 
        public Boolean isPublicLiabilityFairground
        {
            get
            {
                return this._isPublicLiabilityFairground;
            }
            set
            {
                this._isPublicLiabilityFairground = value;
            }
        }

        /// <summary>
        ///isPublicLiabilityMotorisedActivities field.
        /// </summary> 
        public Boolean isPublicLiabilityMotorisedActivities
        {
            get
            {
                return this._isPublicLiabilityMotorisedActivities;
            }
            set
            {
                this._isPublicLiabilityMotorisedActivities = value;
            }
        }

        /// <summary>
        ///isPublicLiabilityMotorisedActivitiesStatic field.
        /// </summary> 
        public System.Nullable<bool> isPublicLiabilityMotorisedActivitiesStatic
        {
            get
            {
                return this._isPublicLiabilityMotorisedActivitiesStatic;
            }
            set
            {
                this._isPublicLiabilityMotorisedActivitiesStatic = value;
            }
        }

        /// <summary>
        ///isTemporarySeating field.
        /// </summary> 
        public Boolean isTemporarySeating
        {
            get
            {
                return this._isTemporarySeating;
            }
            set
            {
                this._isTemporarySeating = value;
            }
        }

        /// <summary>
        ///temporarySeatingCapacity field.
        /// </summary> 
        public System.Nullable<Int32> temporarySeatingCapacity
        {
            get
            {
                return this._temporarySeatingCapacity;
            }
            set
            {
                this._temporarySeatingCapacity = value;
            }
        }

        /// <summary>
        ///isTemporarySeatingSurveyor field.
        /// </summary> 
        public System.Nullable<bool> isTemporarySeatingSurveyor
        {
            get
            {
                return this._isTemporarySeatingSurveyor;
            }
            set
            {
                this._isTemporarySeatingSurveyor = value;
            }
        }

        /// <summary>
        ///publicLiabilitySuppliersPL field.
        /// </summary> 
        public System.Nullable<Int32> publicLiabilitySuppliersPL
        {
            get
            {
                return this._publicLiabilitySuppliersPL;
            }
            set
            {
                this._publicLiabilitySuppliersPL = value;
            }
        }

        /// <summary>
        ///isCelebrities field.
        /// </summary> 
        public Boolean isCelebrities
        {
            get
            {
                return this._isCelebrities;
            }
            set
            {
                this._isCelebrities = value;
            }
        }

        /// <summary>
        ///celebritiesInformation field.
        /// </summary> 
        public String celebritiesInformation
        {
            get
            {
                return this._celebritiesInformation;
            }
            set
            {
                this._celebritiesInformation = value;
            }
        }

        /// <summary>
        ///isThirdPartyFirework field.
        /// </summary> 
        public Boolean isThirdPartyFirework
        {
            get
            {
                return this._isThirdPartyFirework;
            }
            set
            {
                this._isThirdPartyFirework = value;
            }
        }

        /// <summary>
        ///hasOwnInsurance field.
        /// </summary> 
        public Boolean hasOwnInsurance
        {
            get
            {
                return this._hasOwnInsurance;
            }
            set
            {
                this._hasOwnInsurance = value;
            }
        }

        /// <summary>
        ///isYourStandGreaterThan40 field.
        /// </summary> 
        public System.Nullable<bool> isYourStandGreaterThan40
        {
            get
            {
                return this._isYourStandGreaterThan40;
            }
            set
            {
                this._isYourStandGreaterThan40 = value;
            }
        }

        /// <summary>
        ///isYouStallAreaGreaterThan20 field.
        /// </summary> 
        public System.Nullable<bool> isYouStallAreaGreaterThan20
        {
            get
            {
                return this._isYouStallAreaGreaterThan20;
            }
            set
            {
                this._isYouStallAreaGreaterThan20 = value;
            }
        }

        /// <summary>
        ///isFirerAttendedEventLastTwoYear field.
        /// </summary> 
        public System.Nullable<bool> isFirerAttendedEventLastTwoYear
        {
            get
            {
                return this._isFirerAttendedEventLastTwoYear;
            }
            set
            {
                this._isFirerAttendedEventLastTwoYear = value;
            }
        }

        /// <summary>
        ///isFirerAttendedPublicFireworkDisplaySafetyCourse field.
        /// </summary> 
        public System.Nullable<bool> isFirerAttendedPublicFireworkDisplaySafetyCourse
        {
            get
            {
                return this._isFirerAttendedPublicFireworkDisplaySafetyCourse;
            }
            set
            {
                this._isFirerAttendedPublicFireworkDisplaySafetyCourse = value;
            }
        }

        /// <summary>
        ///isFirerMadeClaim field.
        /// </summary> 
        public System.Nullable<bool> isFirerMadeClaim
        {
            get
            {
                return this._isFirerMadeClaim;
            }
            set
            {
                this._isFirerMadeClaim = value;
            }
        }

        /// <summary>
        ///claimExplanation field.
        /// </summary> 
        public String claimExplanation
        {
            get
            {
                return this._claimExplanation;
            }
            set
            {
                this._claimExplanation = value;
            }
        }

        /// <summary>
        ///isDTIRegulation field.
        /// </summary> 
        public System.Nullable<bool> isDTIRegulation
        {
            get
            {
                return this._isDTIRegulation;
            }
            set
            {
                this._isDTIRegulation = value;
            }
        }

        /// <summary>
        ///isCategoryFirework field.
        /// </summary> 
        public System.Nullable<bool> isCategoryFirework
        {
            get
            {
                return this._isCategoryFirework;
            }
            set
            {
                this._isCategoryFirework = value;
            }
        }

        /// <summary>
        ///isBS7114 field.
        /// </summary> 
        public System.Nullable<bool> isBS7114
        {
            get
            {
                return this._isBS7114;
            }
            set
            {
                this._isBS7114 = value;
            }
        }

        /// <summary>
        ///isRiskAssessmentFirework field.
        /// </summary> 
        public System.Nullable<bool> isRiskAssessmentFirework
        {
            get
            {
                return this._isRiskAssessmentFirework;
            }
            set
            {
                this._isRiskAssessmentFirework = value;
            }
        }

        /// <summary>
        ///isRiskAssessmentProduced field.
        /// </summary> 
        public System.Nullable<bool> isRiskAssessmentProduced
        {
            get
            {
                return this._isRiskAssessmentProduced;
            }
            set
            {
                this._isRiskAssessmentProduced = value;
            }
        }

        /// <summary>
        ///isFirstAidProvided field.
        /// </summary> 
        public System.Nullable<bool> isFirstAidProvided
        {
            get
            {
                return this._isFirstAidProvided;
            }
            set
            {
                this._isFirstAidProvided = value;
            }
        }

        /// <summary>
        ///numberofActualDays field.
        /// </summary> 
        public Int32 numberofActualDays
        {
            // The getter returns the stored count unchanged; it is not derived from any dates held
            // here.
            get
            {
                return this._numberofActualDays;
            }
            set
            {
                this._numberofActualDays = value;
            }
        }

        /// <summary>
        ///publicLiabilityPremium field.
        /// </summary> 
        public Decimal publicLiabilityPremium
        {
            get
            {
                return this._publicLiabilityPremium;
            }
            set
            {
                this._publicLiabilityPremium = value;
            }
        }

        /// <summary>
        ///numberOfPermittedDays field.
        /// </summary> 
        public Int32 numberOfPermittedDays
        {
            get
            {
                return this._numberOfPermittedDays;
            }
            set
            {
                this._numberOfPermittedDays = value;
            }
        }

        /// <summary>
        ///venueCountryId field.
        /// </summary> 
        public Int32 venueCountryId
        {
            get
            {
                return this._venueCountryId;
            }
            set
            {
                this._venueCountryId = value;
            }
        }

        /// <summary>
        ///insuredCountryId field.
        /// </summary> 
        public Int32 insuredCountryId
        {
            get
            {
                return this._insuredCountryId;
            }
            set
            {
                this._insuredCountryId = value;
            }
        }

        /// <summary>
        ///eventTypeId field.
        /// </summary> 
        public Int32 eventTypeId
        {
            get
            {
                return this._eventTypeId;
            }
            set
            {
                this._eventTypeId = value;
            }
        }

        /// <summary>
        ///publicLiabilitytype field.
        /// </summary> 
        public Int32 publicLiabilitytype
        {
            get
            {
                return this._publicLiabilitytype;
            }
            set
            {
                this._publicLiabilitytype = value;
            }
        }

        /// <summary>
        ///publicLiabilityExcessPremium field.
        /// </summary> 
        public Decimal publicLiabilityExcessPremium
        {
            get
            {
                return this._publicLiabilityExcessPremium;
            }
            set
            {
                this._publicLiabilityExcessPremium = value;
            }
        }

        /// <summary>
        ///policyMasterId field.
        /// </summary> 
        public Int32 policyMasterId
        {
            get
            {
                return this._policyMasterId;
            }
            set
            {
                this._policyMasterId = value;
            }
        }

        /// <summary>
        ///ddlThirdPartyFirewall field.
        /// </summary> 
        public Int32 ddlThirdPartyFirewall
        {
            get
            {
                return this._ddlThirdPartyFirewall;
            }
            set
            {
                this._ddlThirdPartyFirewall = value;
            }
        }

        /// <summary>
        ///isFireworkScheme field.
        /// </summary> 
        public System.Nullable<bool> isFireworkScheme
        {
            // This getter is what GetPremiumDetails reads when it builds @isFireworkScheme.
            get
            {
                return this._isFireworkScheme;
            }
            set
            {
                this._isFireworkScheme = value;
            }
        }
        #endregion
        #region Additional methods

        /// <summary>
        /// Builds a call to spGetPublicLiabilityPremium from nine of this object's properties and
        /// returns the procedure's result sets as a DataSet. When a transaction manager is given,
        /// its Database and transaction are used and it must already be open; when it is null, a
        /// Database is created from ProgConstants.HoleInOneDbConnection and the query runs outside
        /// any caller transaction. Any failure, including the closed-transaction check, leaves the
        /// method as an exception.
        /// </summary>
        public DataSet GetPremiumDetails(TransactionManager transactionManager)
        {
            DbConnection con = null;
            // This empty DataSet is replaced by ExecuteDataSet on every path that reaches the
            // return, so callers never receive it.
            DataSet dsResults = new DataSet();

            try
            {

                Database globalDb;
                // The Database must come from the transaction manager when one is supplied,
                // because the command is later executed with that manager's transaction object,
                // and that transaction belongs to the manager's database.
                globalDb = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // The stored procedure name is fixed. The parameters below must match that
                // procedure's parameter names, and any of them added or renamed there must be
                // changed here as well.
                DbCommand dbCommand = globalDb.GetStoredProcCommand("spGetPublicLiabilityPremium");
                // Property values are read now, at call time; for example, with liabilityLevelId
                // left unset, 0 is sent.
                globalDb.AddInParameter(dbCommand, "@LiabilityLevelId", DbType.Int32, liabilityLevelId);
                globalDb.AddInParameter(dbCommand, "@AttendanceId", DbType.Int32, attendanceId);
                globalDb.AddInParameter(dbCommand, "@inSuredCountryId", DbType.Int32, insuredCountryId);
                globalDb.AddInParameter(dbCommand, "@venueCountryId", DbType.Int32, venueCountryId);
                globalDb.AddInParameter(dbCommand, "@eventTypeId", DbType.Int32, eventTypeId);
                globalDb.AddInParameter(dbCommand, "@liabilityType", DbType.Int32, publicLiabilitytype);
                globalDb.AddInParameter(dbCommand, "@policyMasterId", DbType.Int32, policyMasterId);
                // isFireworkScheme is a Nullable<bool>, so when it holds no value it is boxed to a
                // null reference and passed as such, not as false.
                globalDb.AddInParameter(dbCommand, "@isFireworkScheme", DbType.Boolean, isFireworkScheme);
                globalDb.AddInParameter(dbCommand, "@ddlThirdPartyFirewall", DbType.Int32, ddlThirdPartyFirewall);

                // The open check runs only after the command is built, so a closed transaction
                // still costs the command setup but never reaches the database.
                if (transactionManager != null)
                {
                    // This exception is thrown inside the try block, so it passes through the
                    // catch below and reaches the caller as a DataException.
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    else
                    {
                        // Passing the transaction object enlists the query in the caller's
                        // transaction, so it sees that transaction's uncommitted changes and
                        // commit or rollback stays with the caller.
                        dsResults = globalDb.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                    }
                }
                else
                {
                    // Without a transaction manager, the Database created above runs the command
                    // on its own.
                    dsResults = globalDb.ExecuteDataSet(dbCommand);
                }

                return dsResults;
            }
            catch (Exception ex)
            {
                // Every exception, whether from the database or from the open check, is passed on
                // to the caller; none is handled or turned into an empty result here.
                throw ex;
            }
            finally
            {
                if (con != null)
                {
                    con.Close();
                    con = null;
                }
            }

        }


        /// <summary>
        /// Follows the same flow as GetPremiumDetails but calls spGetFireworkPublicLiabilityPremium
        /// with six parameters: liability level, attendance, insured and venue countries, liability
        /// type and policy master. It does not send eventTypeId, isFireworkScheme or
        /// ddlThirdPartyFirewall, so changing those properties does not change this lookup's
        /// result. The transaction rules match: an open transaction manager is used as given, a
        /// closed one raises a DataException, and null means a freshly created Database with no
        /// transaction.
        /// </summary>
        public DataSet GetFireworkPremiumDetails(TransactionManager transactionManager)
        {
            DbConnection con = null;
            DataSet dsResults = new DataSet();

            try
            {

                Database globalDb;
                // As in GetPremiumDetails, the Database has to match the transaction used at
                // execution, so it is taken from the manager whenever one is supplied.
                globalDb = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = globalDb.GetStoredProcCommand("spGetFireworkPublicLiabilityPremium");
                globalDb.AddInParameter(dbCommand, "@LiabilityLevelId", DbType.Int32, liabilityLevelId);
                globalDb.AddInParameter(dbCommand, "@AttendanceId", DbType.Int32, attendanceId);
                globalDb.AddInParameter(dbCommand, "@inSuredCountryId", DbType.Int32, insuredCountryId);
                globalDb.AddInParameter(dbCommand, "@venueCountryId", DbType.Int32, venueCountryId);                
                // The firework procedure receives the same liability type as the general one,
                // under the same @liabilityType name.
                globalDb.AddInParameter(dbCommand, "@liabilityType", DbType.Int32, publicLiabilitytype);
                globalDb.AddInParameter(dbCommand, "@policyMasterId", DbType.Int32, policyMasterId);
               
                if (transactionManager != null)
                {
                    // Checked before executing, so a closed transaction raises a DataException
                    // instead of running the query.
                    if (!transactionManager.IsOpen)
                    {
                        throw new System.Data.DataException("Transaction must be open before executing a query.");
                    }
                    else
                    {
                        // Runs within the caller's transaction, leaving commit or rollback to the
                        // caller.
                        dsResults = globalDb.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                    }
                }
                else
                {
                    // Runs with no caller transaction, through the Database created from the
                    // configured connection name.
                    dsResults = globalDb.ExecuteDataSet(dbCommand);
                }

                return dsResults;
            }
            catch (Exception ex)
            {
                // All exceptions go to the caller; this method never returns a partial or empty
                // DataSet after a failure.
                throw ex;
            }
            finally
            {
                if (con != null)
                {
                    con.Close();
                    con = null;
                }
            }

        }
        #endregion
    }
}
