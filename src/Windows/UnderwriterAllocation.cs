/*
 * Holds one underwriter allocation, at entry level or claim-entry level, as plain properties, and
 * runs stored procedures that read or write allocation data using the current property values as
 * parameters. Callers set the properties a method reads, then call it. Each method builds a fresh
 * command, so the properties are the only state carried between calls. Every populate method
 * returns the first table of its result set. Every write or clear method takes an optional
 * TransactionManager, which must already be open if given; the command then runs inside its
 * transaction, and otherwise runs without one.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.DataObjects.Windows;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects.Windows
{
    /// <summary>
    /// This is a business object class that represents a record in the 'UnderwriterAllocation' table.
    /// </summary>
    public class UnderwriterAllocation
    {
        #region private variables

        private int? _underwriterAllocationId;
        /// <summary>
        /// Stored as int, but every method sends it as DbType.Int16, so it must lie in
        /// -32768..32767; a value such as 40000 cannot be converted when the command runs and
        /// surfaces as the calling method's exception.
        /// </summary>
        private int _underwriterReferenceId;
        private int _declarationId;
        private int _entryId;
        private int _riskType;
        private decimal _riskPercentage;
        private decimal _underwriterPremium;
        private decimal _wsrCommission;
        private decimal _serviceCompanyCommission;
        /// <summary>
        /// Passed through unparsed as a string parameter; no method here reads or checks its
        /// content.
        /// </summary>
        private string _xml;
        private bool _pC;
        private bool _referredToUnderwriters;
        private bool _isAssignAllEntryUW;
        private int _claimId;
        private int? _underwriterId;
        private int _claimEntryId;
        private int _claimEntryUnderwriterAllocationId;
        /// <summary>
        /// Read only by PopulateClaimEntryUnderwriterReferencesForEntries; the
        /// aggregate-by-risk-type query takes RiskType instead, so the two are not interchangeable.
        /// </summary>
        private int _riskTypeId;
        private int _tPAId;
        private int _tPAAgreementNumberId;
        private string _uWClaimReference;
        private string _uCR;
        /// <summary>
        /// Read only by PopulateClaimEntryRiskType, where it is the sole filter parameter.
        /// </summary>
        private bool _isFromGrid;

        #endregion private variables

        #region public Properties
        
        public int? UnderwriterAllocationId
        {
            get
            {
                return _underwriterAllocationId;
            }
            set
            {
                _underwriterAllocationId = value;
            }
        }
        
        public int UnderwriterReferenceId
        {
            get
            {
                return _underwriterReferenceId;
            }
            set
            {
                _underwriterReferenceId = value;
            }
        }
        
        /// <summary>
        /// Key for the three declaration-level risk type queries: PopulateRiskType,
        /// PopulateRiskTypeForAggregate and PopulateRiskTypeForAggregateByRiskType. Left unset, 0
        /// is sent.
        /// </summary>
        public int DeclarationId
        {
            get
            {
                return _declarationId;
            }
            set
            {
                _declarationId = value;
            }
        }
        
        /// <summary>
        /// Key for the entry-level methods: PopulateUnderwriterAllocation, AssignAllRiskType,
        /// CreateUpdateUnderwriterAllocation and ClearAllUnderwriterReferences.
        /// </summary>
        public int EntryId
        {
            get
            {
                return _entryId;
            }
            set
            {
                _entryId = value;
            }
        }
        
        public int RiskType
        {
            get
            {
                return _riskType;
            }
            set
            {
                _riskType = value;
            }
        }
        
        public decimal RiskPercentage
        {
            get
            {
                return _riskPercentage;
            }
            set
            {
                _riskPercentage = value;
            }
        }

        public decimal UnderwriterPremium
        {
            get
            {
                return _underwriterPremium;
            }
            set
            {
                _underwriterPremium = value;
            }
        }
        
        /// <summary>
        /// Sent only by the two entry-level writes, AssignAllRiskType and
        /// CreateUpdateUnderwriterAllocation; the claim-entry writes do not send it.
        /// </summary>
        public decimal WSRCommission
        {
            get
            {
                return _wsrCommission;
            }
            set
            {
                _wsrCommission = value;
            }
        }
        
        /// <summary>
        /// Like WSRCommission, sent only by AssignAllRiskType and
        /// CreateUpdateUnderwriterAllocation.
        /// </summary>
        public decimal ServiceCompanyCommission
        {
            get
            {
                return _serviceCompanyCommission;
            }
            set
            {
                _serviceCompanyCommission = value;
            }
        }

        public string Xml
        {
            get
            {
                return _xml;
            }
            set
            {
                _xml = value;
            }
        }

        /// <summary>
        /// Sent only by AssignAllRiskType and CreateUpdateUnderwriterAllocation.
        /// </summary>
        public bool PC
        {
            get
            {
                return _pC;
            }
            set
            {
                _pC = value;
            }
        }

        /// <summary>
        /// Sent by all four write methods, at entry level and at claim-entry level.
        /// </summary>
        public bool ReferredToUnderwriters
        {
            get
            {
                return _referredToUnderwriters;
            }
            set
            {
                _referredToUnderwriters = value;
            }
        }

        /// <summary>
        /// Read only by AssignClaimEntryAllRiskType.
        /// </summary>
        public bool IsAssignAllEntryUW
        {
            get
            {
                return _isAssignAllEntryUW;
            }
            set
            {
                _isAssignAllEntryUW = value;
            }
        }
        /// <summary>
        /// Read by ClearAllClaimEntryUnderwriterReferencesForClaims as its only key, and sent
        /// alongside ClaimEntryId by AssignClaimEntryAllRiskType.
        /// </summary>
        public int ClaimId
        {
            get
            {
                return _claimId;
            }
            set
            {
                _claimId = value;
            }
        }
                
        /// <summary>
        /// Sent by AssignAllRiskType and CreateUpdateUnderwriterAllocation; not used by the
        /// claim-entry methods.
        /// </summary>
        public int? UnderwriterId
        {
            get
            {
                return _underwriterId;
            }
            set
            {
                _underwriterId = value;
            }
        }

        /// <summary>
        /// Key for the claim-entry methods: PopulateUnderwriterClaimEntryAllocation,
        /// ClearAllClaimEntryUnderwriterReferences, CreateUpdateClaimEntryUnderwriterAllocation and
        /// AssignClaimEntryAllRiskType.
        /// </summary>
        public int ClaimEntryId
        {
            get
            {
                return _claimEntryId;
            }
            set
            {
                _claimEntryId = value;
            }
        }

        /// <summary>
        /// Read only by CreateUpdateClaimEntryUnderwriterAllocation; being non-nullable, an unset
        /// value reaches the procedure as 0 rather than null.
        /// </summary>
        public int ClaimEntryUnderwriterAllocationId
        {
            get
            {
                return _claimEntryUnderwriterAllocationId;
            }
            set
            {
                _claimEntryUnderwriterAllocationId = value;
            }
        }

        public int RiskTypeId
        {
            get
            {
                return _riskTypeId;
            }

            set
            {
                _riskTypeId = value;
            }
        }

        /// <summary>
        /// Sent, together with TPAAgreementNumberId, UWClaimReference and UCR, only by the two
        /// claim-entry write methods.
        /// </summary>
        public int TPAId
        {
            get
            {
                return _tPAId;
            }

            set
            {
                _tPAId = value;
            }
        }

        public int TPAAgreementNumberId
        {
            get
            {
                return _tPAAgreementNumberId;
            }

            set
            {
                _tPAAgreementNumberId = value;
            }
        }
        public string UWClaimReference
        {
            get
            {
                return _uWClaimReference;
            }
            set
            {
                _uWClaimReference = value;
            }
        }

        public string UCR
        {
            get
            {
                return _uCR;
            }
            set
            {
                _uCR = value;
            }
        }
        public bool IsFromGrid
        {
            get
            {
                return _isFromGrid;
            }
            set
            {
                _isFromGrid = value;
            }
        }
        #endregion public Properties

        /// <summary>
        /// This method represents the data access layer for populating the record.
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable PopulateUnderwriterAllocation()
        {
            // Any failure, such as a connection error, a procedure error or an empty DataSet, is
            // caught and rethrown as a plain Exception. Its message adds a fixed prefix to the
            // original message, and the original is kept as InnerException.
            try
            {
                DataTable _result;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // EntryId is the only input, so it must be set first; otherwise 0 is sent.
                string sqlCommand = "spPopulateUnderwriterAllocation";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                db.AddInParameter(dbCommand, "@EntryId", DbType.Int32, EntryId);

                // Only the first result set is kept. If the procedure returns none, Tables[0]
                // throws IndexOutOfRangeException, which the catch wraps.
                _result = db.ExecuteDataSet(dbCommand).Tables[0];

                return _result;
            }
            catch (Exception ex)
            {
                string msg = String.Format("Failed to Populate UnderwriterAllocation in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// This method represents the data access layer for populating the record.
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable PopulateRiskType()
        {
            // Same pattern as PopulateUnderwriterAllocation, keyed by DeclarationId instead of
            // EntryId; failures are wrapped with the risk type message.
            try
            {
                DataTable _result;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // The square brackets are SQL Server identifier quoting around the procedure name.
                string sqlCommand = "[spPopulateRiskType]";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                db.AddInParameter(dbCommand, "@DeclarationId", DbType.Int32, DeclarationId);

                // Returns the first table only; an empty result table comes back as a DataTable
                // with no rows, not as null.
                _result = db.ExecuteDataSet(dbCommand).Tables[0];

                return _result;
            }
            catch (Exception ex)
            {
                string msg = String.Format("Failed to Populate Risk Type in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// This method represents the data access layer for add Assignal Risk Type   in the record.
        /// </summary>
        public int AssignAllRiskType(TransactionManager transactionManager)
        {
            // Sends the entry-level allocation values for EntryId to the assign-all procedure and
            // returns its @ReturnValue output, or 0 when the procedure leaves it unset.
            try
            {
                int _result = 0;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.

                Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // The Database here always comes from the factory, even when a TransactionManager
                // is given. Only the manager's TransactionObject is used, at execution.
                string sqlCommand = "spAssignAllRiskType";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // Sent as Int16, so UnderwriterReferenceId must fit -32768..32767.
                db.AddInParameter(dbCommand, "@UnderwriterReferenceId", DbType.Int16, UnderwriterReferenceId);
                db.AddInParameter(dbCommand, "@EntryId", DbType.Int32, EntryId);
                db.AddInParameter(dbCommand, "@RiskPercentage", DbType.Decimal, RiskPercentage);

                db.AddInParameter(dbCommand, "@UnderwriterPremium", DbType.Decimal, UnderwriterPremium);

                db.AddInParameter(dbCommand, "@WSRCommission", DbType.Decimal, WSRCommission);

                db.AddInParameter(dbCommand, "@ServiceCompanyCommission", DbType.Decimal, ServiceCompanyCommission);

                // The Xml property is sent as a plain string parameter.
                db.AddInParameter(dbCommand, "@Xml", DbType.String, Xml);
                db.AddInParameter(dbCommand, "@PC", DbType.Boolean, PC);
                db.AddInParameter(dbCommand, "@ReferredToUnderwriters", DbType.Boolean, ReferredToUnderwriters);
                db.AddInParameter(dbCommand, "@UnderwriterId", DbType.Int32, UnderwriterId);

                // The output is declared before execution and read only after it; its value is
                // meaningful only once ExecuteNonQuery returns.
                db.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);
                // Both branches run the same command and read @ReturnValue the same way. They
                // differ only in whether the command joins the caller's transaction.
                if (transactionManager != null)
                {
                    // An unopened manager is rejected before anything runs. The DataException is
                    // then caught below and rewrapped, so callers see a plain Exception with it as
                    // InnerException.
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // Null and DBNull both leave the result at 0; for example, a procedure that
                    // never assigns @ReturnValue yields 0. The (int) cast unboxes, so the value
                    // must be a boxed Int32.
                    if ((dbCommand.Parameters["@ReturnValue"].Value != null) && (dbCommand.Parameters["@ReturnValue"].Value != System.DBNull.Value))
                    {
                        _result = (int)(dbCommand.Parameters["@ReturnValue"].Value);

                    }
                }
                else
                {
                    // Without a manager, the command runs on its own with no transaction, so
                    // nothing here can roll it back.
                    db.ExecuteNonQuery(dbCommand);
                    if ((dbCommand.Parameters["@ReturnValue"].Value != null) && (dbCommand.Parameters["@ReturnValue"].Value != System.DBNull.Value))
                    {
                        _result = (int)(dbCommand.Parameters["@ReturnValue"].Value);

                    }
                }
                return _result;
            }
            catch (Exception ex)
            {
                // Wraps every failure, the unopened-transaction DataException included, keeping
                // the original as InnerException.
                string msg = String.Format("Failed to assign All Risk Type in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// This method represents the data access layer for Creating a record in the database.
        /// </summary>
        /// <returns>Int32 value</returns>
        public int CreateUpdateUnderwriterAllocation(TransactionManager transactionManager)
        {
            // Writes one entry-level allocation through spCreateUnderwriterAllocation and returns
            // its @IsExists output as an int.
            try
            {
                int _result;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.

                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // Unlike AssignAllRiskType, the Database comes from the TransactionManager when
                // one is given, so the command and the transaction share it.
                string sqlCommand = "spCreateUnderwriterAllocation";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // A null UnderwriterAllocationId is passed through as null; the procedure decides
                // what a missing key means.
                db.AddInParameter(dbCommand, "@UnderwriterAllocationId", DbType.Int32, UnderwriterAllocationId);
                db.AddInParameter(dbCommand, "@UnderwriterReferenceId", DbType.Int16, UnderwriterReferenceId);
                db.AddInParameter(dbCommand, "@EntryId", DbType.Int32, EntryId);
                // RiskType is sent as Int16, so it must lie in the 16-bit range, like
                // UnderwriterReferenceId.
                db.AddInParameter(dbCommand, "@RiskType", DbType.Int16, RiskType);
                db.AddInParameter(dbCommand, "@RiskPercentage", DbType.Decimal, RiskPercentage);
                db.AddInParameter(dbCommand, "@UnderwriterPremium", DbType.Decimal, UnderwriterPremium);
                db.AddInParameter(dbCommand, "@WSRCommission", DbType.Decimal, WSRCommission);
                db.AddInParameter(dbCommand, "@ServiceCompanyCommission", DbType.Decimal, ServiceCompanyCommission);
                db.AddInParameter(dbCommand, "@PC", DbType.Boolean, PC);
                db.AddInParameter(dbCommand, "@ReferredToUnderwriters", DbType.Boolean, ReferredToUnderwriters);
                // Int32 output with size 4, the byte width of an Int32. It is declared between
                // inputs and read back after execution.
                db.AddOutParameter(dbCommand, "@IsExists", DbType.Int32, 4);
                db.AddInParameter(dbCommand, "@UnderwriterId", DbType.Int32, UnderwriterId);

                // Same open-transaction rule as the other write methods: a closed manager throws
                // before execution and is wrapped by the catch.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                }
                // Read after either branch. Convert.ToInt32 turns null into 0 but throws
                // InvalidCastException on DBNull, so if the procedure leaves @IsExists unset, the
                // method fails through the catch instead of returning 0.
                _result = Convert.ToInt32(dbCommand.Parameters["@IsExists"].Value);

                return _result;
            }
            catch (Exception ex)
            {
                // Wraps the failure with the save message; the original exception stays as
                // InnerException.
                string msg = String.Format("Failed to Save UnderwriterAllocation in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }
        /// <summary>
        /// This method represents the data access layer for populating the record.
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable PopulateRiskTypeForAggregate()
        {
            // Same shape as PopulateRiskType, keyed by DeclarationId, calling the aggregate
            // procedure; it shares the risk type failure message, so the message alone does not
            // tell the two apart.
            try
            {
                DataTable _result;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                string sqlCommand = "spPopulateRiskTypeForAggregate";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                db.AddInParameter(dbCommand, "@DeclarationId", DbType.Int32, DeclarationId);

                // Only the first table of the result is returned.
                _result = db.ExecuteDataSet(dbCommand).Tables[0];

                return _result;
            }
            catch (Exception ex)
            {
                string msg = String.Format("Failed to Populate Risk Type in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }
        /// <summary>
        /// This method represents the data access layer for populating the record by Risk type.
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable PopulateRiskTypeForAggregateByRiskType()
        {
            // Filters by DeclarationId and a risk type, returning the first result table; failures
            // are wrapped with the shared risk type message.
            try
            {
                DataTable _result;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // The procedure name must match the database exactly; unlike most here it has no
                // sp prefix.
                string sqlCommand = "PopulateRiskTypeForAggregateByRiskType";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                db.AddInParameter(dbCommand, "@DeclarationId", DbType.Int32, DeclarationId);
                // The value comes from RiskType, not RiskTypeId, so callers must set RiskType for
                // this query.
                db.AddInParameter(dbCommand, "@RiskTypeId", DbType.Int32, RiskType);

                _result = db.ExecuteDataSet(dbCommand).Tables[0];

                return _result;
            }
            catch (Exception ex)
            {
                string msg = String.Format("Failed to Populate Risk Type in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// This method represents the data access layer for Clear All Underwriter References.
        /// </summary>
        /// <returns>Int32 value</returns>
        public int ClearAllUnderwriterReferences(TransactionManager transactionManager)
        {
            // Runs the clear procedure for EntryId and returns its @ReturnValue output, or 0 when
            // the output is null or DBNull.
            try
            {
                int _result = 0;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // Only EntryId is sent, so every allocation row the procedure matches for that
                // entry is affected, not just the one this object describes.
                string sqlCommand = "spDeleteAllUnderwriterAllocation";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // @EntryId
                db.AddInParameter(dbCommand, "@EntryId", DbType.Int32, EntryId);

                // @ReturnValue
                db.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);

                // When a manager is given, it must be open, and the command joins its transaction
                // so the clear can be rolled back with the rest of the caller's work.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // Null and DBNull leave 0; any other value is unboxed as Int32.
                    if ((dbCommand.Parameters["@ReturnValue"].Value != null) && (dbCommand.Parameters["@ReturnValue"].Value != System.DBNull.Value))
                    {
                        _result = (int)(dbCommand.Parameters["@ReturnValue"].Value);

                    }
                }
                else
                {
                    // Without a manager, the command runs on its own with no transaction.
                    db.ExecuteNonQuery(dbCommand);
                    if ((dbCommand.Parameters["@ReturnValue"].Value != null) && (dbCommand.Parameters["@ReturnValue"].Value != System.DBNull.Value))
                    {
                        _result = (int)(dbCommand.Parameters["@ReturnValue"].Value);

                    }
                }
                // Returns 0 both when the procedure reports 0 and when it reports nothing, so
                // callers cannot tell the two apart.
                return _result;
            }
            catch (Exception ex)
            {
                // Rethrows the same exception object unwrapped, so callers get the original type
                // and message. This includes the DataException for an unopened transaction, with
                // no added context.
                throw ex;
            }
        }

        /// <summary>
        /// This method represents the data access layer for populating the record.
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable PopulateClaimEntryRiskType()
        {
            // Lists claim entry risk types with IsFromGrid as the only filter, returning the first
            // result table; failures are wrapped with the risk type message.
            try
            {
                DataTable _result;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // Bracket-quoted procedure name, as in PopulateRiskType.
                string sqlCommand = "[spPopulateClaimEntryRiskType]";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // IsFromGrid defaults to false when not set, so that is what the procedure
                // receives unless the caller sets it.
                db.AddInParameter(dbCommand, "@IsFromGrid", DbType.Boolean, IsFromGrid);

                _result = db.ExecuteDataSet(dbCommand).Tables[0];

                return _result;
            }
            catch (Exception ex)
            {
                string msg = String.Format("Failed to Populate Risk Type in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// This method represents the data access layer for populating the record.
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable PopulateClaimEntryUnderwriterReferencesForEntries()
        {
            // Returns the first result table for RiskTypeId; the procedure called is named for
            // entries, not after the method.
            try
            {
                DataTable _result;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                string sqlCommand = "[spPopulateClaimEntryRiskTypeForEntrys]";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // Uses RiskTypeId, not RiskType; setting only RiskType leaves 0 here.
                db.AddInParameter(dbCommand, "@RiskTypeId", DbType.Int32, RiskTypeId);

                _result = db.ExecuteDataSet(dbCommand).Tables[0];

                return _result;
            }
            catch (Exception ex)
            {
                string msg = String.Format("Failed to Populate Risk Type in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// This method represents the data access layer for populating the record.
        /// </summary>
        /// <returns>DataTable</returns>
        public DataTable PopulateUnderwriterClaimEntryAllocation()
        {
            // Reads the claim-entry allocations for ClaimEntryId and returns the first result
            // table.
            try
            {
                DataTable _result;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                string sqlCommand = "spPopulateClaimEntryUnderwriterAllocation";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // ClaimEntryId is the only filter, so it must be set before the call.
                db.AddInParameter(dbCommand, "@ClaimEntryId", DbType.Int32, ClaimEntryId);

                _result = db.ExecuteDataSet(dbCommand).Tables[0];

                return _result;
            }
            catch (Exception ex)
            {
                // Wraps the failure with InnerException kept; the message repeats the Populate
                // word.
                string msg = String.Format("Failed to Populate PopulateUnderwriterClaimEntryAllocation in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// This method represents the data access layer for Clear All Claim Entry Underwriter References.
        /// </summary>
        /// <returns>Int32 value</returns>
        public int ClearAllClaimEntryUnderwriterReferences(TransactionManager transactionManager)
        {
            // Runs the claim-entry clear procedure for ClaimEntryId and returns @ReturnValue, or 0
            // when it is null or DBNull.
            try
            {
                int _result = 0;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // Only ClaimEntryId is sent, so every row the procedure matches for that claim
                // entry is affected.
                string sqlCommand = "spDeleteAllClaimEntryUnderwriterAllocation";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // @ClaimEntryId
                db.AddInParameter(dbCommand, "@ClaimEntryId", DbType.Int32, ClaimEntryId);

                // @ReturnValue
                db.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);

                // An open manager's Database and transaction are both used; without one, the
                // command runs alone.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // Null and DBNull leave 0; any other value must be a boxed Int32 to unbox.
                    if ((dbCommand.Parameters["@ReturnValue"].Value != null) && (dbCommand.Parameters["@ReturnValue"].Value != System.DBNull.Value))
                    {
                        _result = (int)(dbCommand.Parameters["@ReturnValue"].Value);

                    }
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                    if ((dbCommand.Parameters["@ReturnValue"].Value != null) && (dbCommand.Parameters["@ReturnValue"].Value != System.DBNull.Value))
                    {
                        _result = (int)(dbCommand.Parameters["@ReturnValue"].Value);

                    }
                }
                // A 0 here may mean the procedure reported 0 or set nothing.
                return _result;
            }
            catch (Exception ex)
            {
                // Rethrows unwrapped, like ClearAllUnderwriterReferences.
                throw ex;
            }
        }

        /// <summary>
        /// This method represents the data access layer for Clear All Claim Entry Underwriter References.
        /// </summary>
        /// <returns>Int32 value</returns>
        public int ClearAllClaimEntryUnderwriterReferencesForClaims(TransactionManager transactionManager)
        {
            // Same pattern as ClearAllClaimEntryUnderwriterReferences, but keyed by ClaimId, so
            // one call covers every claim entry the procedure finds under that claim.
            try
            {
                int _result = 0;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // The procedure shares the method's name and has no sp prefix; it must exist under
                // exactly this name.
                string sqlCommand = "ClearAllClaimEntryUnderwriterReferencesForClaims";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // @ClaimId
                db.AddInParameter(dbCommand, "@ClaimId", DbType.Int32, ClaimId);

                // @ReturnValue
                db.AddOutParameter(dbCommand, "@ReturnValue", DbType.Int32, 0);

                // Same open-transaction rule and branch split as the other clear methods.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // Null and DBNull leave 0; any other value is unboxed as Int32.
                    if ((dbCommand.Parameters["@ReturnValue"].Value != null) && (dbCommand.Parameters["@ReturnValue"].Value != System.DBNull.Value))
                    {
                        _result = (int)(dbCommand.Parameters["@ReturnValue"].Value);

                    }
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                    if ((dbCommand.Parameters["@ReturnValue"].Value != null) && (dbCommand.Parameters["@ReturnValue"].Value != System.DBNull.Value))
                    {
                        _result = (int)(dbCommand.Parameters["@ReturnValue"].Value);

                    }
                }
                // 0 is returned both for an unset output and for a reported 0.
                return _result;
            }
            catch (Exception ex)
            {
                // Rethrows the original exception unwrapped; callers see no clear-specific
                // message.
                throw ex;
            }
        }

        /// <summary>
        /// This method represents the data access layer for Creating a record in the database.
        /// </summary>
        /// <returns>Int32 value</returns>
        public int CreateUpdateClaimEntryUnderwriterAllocation(TransactionManager transactionManager)
        {
            // Writes one claim-entry allocation through spCreateClaimEntryUnderwriterAllocation
            // and returns its @IsExists output as an int.
            try
            {
                int _result;

                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.

                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // The Database comes from the TransactionManager when one is given, as in
                // CreateUpdateUnderwriterAllocation.
                string sqlCommand = "spCreateClaimEntryUnderwriterAllocation";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                // Non-nullable, so an unset ClaimEntryUnderwriterAllocationId is sent as 0.
                db.AddInParameter(dbCommand, "@ClaimEntryUnderwriterAllocationId", DbType.Int32, ClaimEntryUnderwriterAllocationId);
                db.AddInParameter(dbCommand, "@UnderwriterReferenceId", DbType.Int16, UnderwriterReferenceId);
                db.AddInParameter(dbCommand, "@ClaimEntryId", DbType.Int32, ClaimEntryId);
                // RiskType and UnderwriterReferenceId are both sent as Int16 and must fit
                // -32768..32767.
                db.AddInParameter(dbCommand, "@RiskType", DbType.Int16, RiskType);
                db.AddInParameter(dbCommand, "@RiskPercentage", DbType.Decimal, RiskPercentage);
                // Null strings in UWClaimReference or UCR are passed as they are; the claim-entry
                // writes are the only methods that send these two, along with the TPA ids.
                db.AddInParameter(dbCommand, "@UWClaimReference", DbType.String, UWClaimReference);
                db.AddInParameter(dbCommand, "@UCR", DbType.String, UCR);
                db.AddInParameter(dbCommand, "@TPAId", DbType.Int32, TPAId);
                db.AddInParameter(dbCommand, "@TPAAgreementNumberId", DbType.Int32, TPAAgreementNumberId);
                db.AddInParameter(dbCommand, "@ReferredToUnderwriters", DbType.Boolean, ReferredToUnderwriters);
                // Int32 output of size 4, read back after the command runs.
                db.AddOutParameter(dbCommand, "@IsExists", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // Runs inside the caller's transaction, which must already be open.
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    db.ExecuteNonQuery(dbCommand);
                }
                // As in CreateUpdateUnderwriterAllocation, Convert.ToInt32 returns 0 for null but
                // throws on DBNull, and the catch then wraps that throw.
                _result = Convert.ToInt32(dbCommand.Parameters["@IsExists"].Value);

                return _result;
            }
            catch (Exception ex)
            {
                // Wraps every failure with the claim-entry save message, keeping the original as
                // InnerException.
                string msg = String.Format("Failed to Save Claim Entry UnderwriterAllocation in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }
        /// <summary>
        /// This method represents the data access layer for add Assignal Risk Type   in the record.
        /// </summary>
        public void AssignClaimEntryAllRiskType(TransactionManager transactionManager)
        {
            // Sends the claim-entry assign-all values and returns nothing, so callers learn of
            // failure only through the wrapped exception.
            try
            {
                // Create the Database object, using the default database service. The
                // default database service is determined through configuration.

                Database db = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                // As in AssignAllRiskType, the Database always comes from the factory; a given
                // manager supplies only its TransactionObject.
                string sqlCommand = "spClaimEntryAssignAllRiskType";
                DbCommand dbCommand = db.GetStoredProcCommand(sqlCommand);

                db.AddInParameter(dbCommand, "@UnderwriterReferenceId", DbType.Int16, UnderwriterReferenceId);
                db.AddInParameter(dbCommand, "@ClaimEntryId", DbType.Int32, ClaimEntryId);
                db.AddInParameter(dbCommand, "@RiskPercentage", DbType.Decimal, RiskPercentage);
                db.AddInParameter(dbCommand, "@UWClaimReference", DbType.String, UWClaimReference);
                db.AddInParameter(dbCommand, "@UCR", DbType.String, UCR);
                db.AddInParameter(dbCommand, "@TPAId", DbType.Int32, TPAId);
                db.AddInParameter(dbCommand, "@TPAAgreementNumberId", DbType.Int32, TPAAgreementNumberId);
                // Xml is sent as a plain string, as in AssignAllRiskType.
                db.AddInParameter(dbCommand, "@Xml", DbType.String, Xml);
                db.AddInParameter(dbCommand, "@ReferredToUnderwriters", DbType.Boolean, ReferredToUnderwriters);
                // IsAssignAllEntryUW is read only here; it is sent with both ClaimId and
                // ClaimEntryId, so both should be set before the call.
                db.AddInParameter(dbCommand, "@IsAssignAllEntryUW", DbType.Boolean, IsAssignAllEntryUW);
                db.AddInParameter(dbCommand, "@ClaimId", DbType.Int32, ClaimId);

                // When a manager is given, it must be open; the DataException thrown otherwise is
                // caught below and wrapped.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    // Without a manager, the command runs on its own with no transaction.
                    db.ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // Reuses the entry-level assign-all message, so the text alone does not show
                // whether the claim-entry or the entry procedure failed.
                string msg = String.Format("Failed to assign All Risk Type in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }        
    }
}//HoleInOneCommon.DataObjects.Windows
