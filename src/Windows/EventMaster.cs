/*
 * Holds event-configuration values in properties and runs the HoleInOne stored procedures that
 * read, save, delete and check event types, event lists and event-to-table or scheme mappings,
 * using Enterprise Library Data. Every public method follows the same shape: choose the Database
 * from the TransactionManager or create one from the configured connection name, build a
 * stored-procedure command, bind inputs from the object's current property values, then execute
 * inside the caller's open transaction or directly. Callers must set the relevant properties
 * before calling a method, since the methods only read them and never write them back. Read
 * methods return a DataSet or its first DataTable; most save, delete and check methods return an
 * int taken from a @Result output parameter.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects.Windows
{
    public class EventMaster
    {
        #region " Private Variables "
        private int eventTypeId_;
        private string eventType_;
        private string typeDescription_;
        /// <summary>
        /// Key for the event-list procedures: bound as EventListId by SaveEventDetails,
        /// DeleteEventList and CheckEventListIdInEventTypeQuestion.
        /// </summary>
        private int eventListId_;
        private string eventName_;
        private string description_;
        private bool isActive_;
        private int? eventTableId_;
        private int sourceEventTableId_;
        private string tableName_;
        private string tabledescription_;
        private int publicEmployerGroup_;
        private int cancellationGroup_;
        private int propertyGroup_;
        private int priceHNOGroup_;
        private string xmlString_;
        private string sourceTable_;
        private string destinationTable_;
        private int policyMasterId_;
        #endregion

        #region " Properties "
        /// <summary>
        /// Each property reads and writes its backing field with no checks; the methods read these
        /// values at call time, so a value set after a call has no effect on that call.
        /// </summary>
        public int eventTypeId
        {
            get { return this.eventTypeId_; }
            set { this.eventTypeId_ = value; }
        }
        public string eventType
        {
            get { return this.eventType_; }
            set { this.eventType_ = value; }
        }
        public string typeDescription
        {
            get { return this.typeDescription_; }
            set { this.typeDescription_ = value; }
        }
        public int eventListId
        {
            get { return this.eventListId_; }
            set { this.eventListId_ = value; }
        }
        public string eventName
        {
            get { return this.eventName_; }
            set { this.eventName_ = value; }
        }
        public string description
        {
            get { return this.description_; }
            set { this.description_ = value; }
        }
        public bool isActive
        {
            get { return this.isActive_; }
            set { this.isActive_ = value; }
        }
        public int? eventTableId
        {
            get { return this.eventTableId_; }
            set { this.eventTableId_ = value; }
        }
        public int sourceEventTableId
        {
            get { return this.sourceEventTableId_; }
            set { this.sourceEventTableId_ = value; }
        }
        public string tableName
        {
            get { return this.tableName_; }
            set { this.tableName_ = value; }
        }
        public string tabledescription
        {
            get { return this.tabledescription_; }
            set { this.tabledescription_ = value; }
        }
        public int publicEmployerGroup
        {
            get { return this.publicEmployerGroup_; }
            set { this.publicEmployerGroup_ = value; }
        }
        public int cancellationGroup
        {
            get { return this.cancellationGroup_; }
            set { this.cancellationGroup_ = value; }
        }
        public int propertyGroup
        {
            get { return this.propertyGroup_; }
            set { this.propertyGroup_ = value; }
        }
        public int priceHNOGroup
        {
            get { return this.priceHNOGroup_; }
            set { this.priceHNOGroup_ = value; }
        }
        public string xmlString
        {
            get { return this.xmlString_; }
            set { this.xmlString_ = value; }
        }
        public string sourceTable
        {
            get { return this.sourceTable_; }
            set { this.sourceTable_ = value; }
        }

        public string destinationTable
        {
            get { return this.destinationTable_; }
            set { this.destinationTable_ = value; }
        }

        public int policyMasterId
        {
            get { return this.policyMasterId_; }
            set { this.policyMasterId_ = value; }
        }
        #endregion

        #region " Public Methods "

        /// <summary>
        /// To populate event type dropdown
        /// </summary>
        /// <exception cref="DataException">Thrown when 1. transaction to be used but is not open</exception>
        public DataSet PopulateEventType(TransactionManager transactionManager)
        {
            // Any exception, including the DataException for a closed transaction, falls to the
            // catch below.
            try
            {
                DataSet RetVal;

                // With a TransactionManager, its Database is used so the command shares the
                // transaction's connection; with null, a fresh Database is built from the
                // configured connection name and no transaction is involved.
                Database database = transactionManager != null ? transactionManager.Database
                    : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // The procedure takes no parameters; every result set it returns stays in the
                // DataSet.
                DbCommand command = database.GetStoredProcCommand("spPopulateEventList");

                if (transactionManager != null)
                {
                    // The open check comes before execution, so no SQL is sent through a closed
                    // transaction.
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    RetVal = database.ExecuteDataSet(command, transactionManager.TransactionObject);
                }
                else
                {
                    RetVal = database.ExecuteDataSet(command);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                // Rethrows the same exception object; in C#, throw ex restarts its stack trace at
                // this line.
                throw ex;
            }
        }

        /// <summary>
        /// To populate event listing grid
        /// </summary>
        /// <exception cref="DataException">Thrown when 1. transaction to be used but is not open</exception>
        public DataTable PopulateMajorEvent(TransactionManager transactionManager)
        {
            try
            {
                DataTable RetVal;

                Database database = transactionManager != null ? transactionManager.Database
                    : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // Same shape as PopulateEventType, but only the first result set is kept.
                DbCommand command = database.GetStoredProcCommand("spPopulateMajorEvent");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    // Tables[0] keeps the first table only; if the procedure returns no result
                    // set, the indexer throws IndexOutOfRangeException, which the catch rethrows.
                    RetVal = database.ExecuteDataSet(command, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    RetVal = database.ExecuteDataSet(command).Tables[0];
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception as it is, with its stack trace restarted here.
                throw ex;
            }
        }

        /// <summary>
        /// Reads mappings for the current eventTableId and policyMasterId, so both must be set
        /// first.
        /// </summary>
        public DataSet PopulateEventMappings(TransactionManager transactionManager)
        {
            try
            {
                DataSet RetVal;

                Database database = transactionManager != null ? transactionManager.Database
                : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spPopulateEventTableMappings");
                // The property eventTableId is sent under the name @RatingMatrixId.
                database.AddInParameter(command, "@RatingMatrixId", System.Data.DbType.Int32, eventTableId);
                database.AddInParameter(command, "@PolicyMasterId", System.Data.DbType.Int32, policyMasterId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    // Returns the whole DataSet, so the caller sees every result set the procedure
                    // produces.
                    RetVal = database.ExecuteDataSet(command, transactionManager.TransactionObject);
                }
                else
                {
                    RetVal = database.ExecuteDataSet(command);
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns the first table of scheme events for the current policyMasterId.
        /// </summary>
        public DataTable PopulateSchemeEventList(TransactionManager transactionManager)
        {
            try
            {
                DataTable RetVal;

                Database database = transactionManager != null ? transactionManager.Database
                : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spPopulateSchemeEventList");
                database.AddInParameter(command, "@PolicyMasterId", System.Data.DbType.Int32, policyMasterId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    // As in PopulateMajorEvent, a missing first result set makes Tables[0] throw.
                    RetVal = database.ExecuteDataSet(command, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    RetVal = database.ExecuteDataSet(command).Tables[0];
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To save event configuration changes in the database
        /// </summary>
        /// <exception cref="DataException">Thrown when 1. transaction to be used but is not open</exception>
        public int SaveEventTableMapping(TransactionManager transactionManager)
        {
            // -1 is returned when @Result comes back null or DBNull, so callers cannot tell that
            // case from a procedure that sets -1 itself.
            int RetVal = -1;

            try
            {
                Database database = transactionManager != null ? transactionManager.Database
                : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spSaveEventTableMapping");
                // The whole mapping travels as one XML string rather than one call per row.
                database.AddInParameter(command, "@XMLGroup", System.Data.DbType.String, xmlString);
                // Size 4 is the byte width of an Int32; the value is only readable after
                // ExecuteNonQuery has run.
                database.AddOutParameter(command, "@Result", System.Data.DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(command, transactionManager.TransactionObject);

                    // The null and DBNull checks keep the cast below from failing when the
                    // procedure leaves @Result unset.
                    if ((command.Parameters["@Result"].Value != null) && (command.Parameters["@Result"].Value != System.DBNull.Value))
                    {
                        // A direct unboxing cast, so the value must arrive as an Int32; any other
                        // type throws InvalidCastException and is wrapped by the catch.
                        RetVal = (int)command.Parameters["@Result"].Value;
                    }

                }
                else
                {
                    database.ExecuteNonQuery(command);

                    if ((command.Parameters["@Result"].Value != null) && (command.Parameters["@Result"].Value != System.DBNull.Value))
                    {
                        RetVal = (int)command.Parameters["@Result"].Value;
                    }
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                // Wraps every failure, including the closed-transaction DataException, in a plain
                // Exception carrying the original as InnerException, so callers catching
                // DataException by type will not see it here.
                string msg = string.Format("Failed to Save Event Table Mapping Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// To save event configuration changes in the database
        /// </summary>
        /// <exception cref="DataException">Thrown when 1. transaction to be used but is not open</exception>
        public int SaveEventDetails(TransactionManager transactionManager)
        {
            // Same -1 default as SaveEventTableMapping when @Result is null or DBNull.
            int RetVal = -1;

            try
            {
                Database database = transactionManager != null ? transactionManager.Database
                : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spSaveEventDetails");
                // eventListId, eventName, description and isActive are all read here, so each must
                // hold the intended value before the call.
                database.AddInParameter(command, "@EventListId", System.Data.DbType.Int32, eventListId);
                database.AddInParameter(command, "@Name", System.Data.DbType.String, eventName);
                database.AddInParameter(command, "@Description", System.Data.DbType.String, description);
                // @CreatedBy is always sent as null; no creator id is taken from this object.
                database.AddInParameter(command, "@CreatedBy", System.Data.DbType.Int32, null);
                database.AddInParameter(command, "@IsActive", System.Data.DbType.Boolean, isActive);
                database.AddOutParameter(command, "@Result", System.Data.DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(command, transactionManager.TransactionObject);

                    // Output values are read only after execution, in the same branch that ran the
                    // command.
                    if ((command.Parameters["@Result"].Value != null) && (command.Parameters["@Result"].Value != System.DBNull.Value))
                    {
                        RetVal = (int)command.Parameters["@Result"].Value;
                    }

                }
                else
                {
                    database.ExecuteNonQuery(command);

                    if ((command.Parameters["@Result"].Value != null) && (command.Parameters["@Result"].Value != System.DBNull.Value))
                    {
                        RetVal = (int)command.Parameters["@Result"].Value;
                    }
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                // Wraps the failure in a plain Exception and keeps the original as InnerException.
                string msg = string.Format("Failed to Save Event Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Mirrors SaveEventDetails for event types, keyed by eventTypeId and using eventType and
        /// typeDescription.
        /// </summary>
        public int SaveEventTypeDetails(TransactionManager transactionManager)
        {
            int RetVal = -1;

            try
            {
                Database database = transactionManager != null ? transactionManager.Database
                : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spSaveEventTypeDetails");
                database.AddInParameter(command, "@EventTypeId", System.Data.DbType.Int32, eventTypeId);
                database.AddInParameter(command, "@Type", System.Data.DbType.String, eventType);
                database.AddInParameter(command, "@Description", System.Data.DbType.String, typeDescription);
                // As in SaveEventDetails, @CreatedBy is always null.
                database.AddInParameter(command, "@CreatedBy", System.Data.DbType.Int32, null);
                database.AddInParameter(command, "@IsActive", System.Data.DbType.Boolean, isActive);
                database.AddOutParameter(command, "@Result", System.Data.DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(command, transactionManager.TransactionObject);

                    if ((command.Parameters["@Result"].Value != null) && (command.Parameters["@Result"].Value != System.DBNull.Value))
                    {
                        RetVal = (int)command.Parameters["@Result"].Value;
                    }

                }
                else
                {
                    database.ExecuteNonQuery(command);

                    if ((command.Parameters["@Result"].Value != null) && (command.Parameters["@Result"].Value != System.DBNull.Value))
                    {
                        RetVal = (int)command.Parameters["@Result"].Value;
                    }
                }

                return RetVal;
            }
            catch (Exception ex)
            {
                // The message text matches SaveEventDetails; the InnerException carries the
                // specific cause.
                string msg = string.Format("Failed to Save Event Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Returns nothing and reads no output parameter, so success is shown only by the call
        /// returning without an exception.
        /// </summary>
        public void SaveSchemeEventMapping(TransactionManager transactionManager)
        {
            try
            {
                Database database = transactionManager != null ? transactionManager.Database
                : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spSaveSchemeEventMapping");
                // Sends xmlString, the same property SaveEventTableMapping uses, so the caller
                // must set it for the mapping being saved.
                database.AddInParameter(command, "@XMLGroup", System.Data.DbType.String, xmlString);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(command, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteNonQuery(command);
                }

            }
            catch (Exception ex)
            {
                // The message text matches SaveEventTableMapping; the InnerException tells the two
                // apart.
                string msg = string.Format("Failed to Save Event Table Mapping Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// To Delete an event
        /// </summary>
        /// <exception cref="DataException">Thrown when 1. transaction to be used but is not open</exception>
        public int DeleteEventList(TransactionManager transactionManager)
        {
            // Deletes the event list identified by eventListId and returns the procedure's Result
            // value.
            try
            {
                int RetVal;

                Database database = transactionManager != null ? transactionManager.Database
                    : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spDeleteEventList");
                // These parameter names carry no @ prefix, unlike the other methods, and
                // GetParameterValue below uses the same unprefixed name to read the output back.
                database.AddInParameter(command, "EventListId", System.Data.DbType.Int32, eventListId);
                database.AddOutParameter(command, "Result", System.Data.DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(command, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteNonQuery(command);
                }

                // Reads Result with no DBNull check; if the procedure leaves it unset, the cast of
                // DBNull to int throws InvalidCastException instead of falling back to a default
                // as the save methods do.
                RetVal = (int)database.GetParameterValue(command, "Result");
                return RetVal;
            }
            catch (Exception ex)
            {
                // Rethrows unchanged in type, so a closed-transaction DataException reaches the
                // caller as a DataException.
                throw ex;
            }
        }

        public int DeleteEventType(TransactionManager transactionManager)
        {
            try
            {
                int RetVal;

                Database database = transactionManager != null ? transactionManager.Database
                    : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spDeleteEventType");
                database.AddInParameter(command, "@EventTypeId", System.Data.DbType.Int32, eventTypeId);
                database.AddOutParameter(command, "@Result", System.Data.DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(command, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteNonQuery(command);
                }

                // Same unchecked cast as DeleteEventList: an unset @Result throws rather than
                // returning a default.
                RetVal = (int)database.GetParameterValue(command, "@Result");
                return RetVal;
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception with its type kept.
                throw ex;
            }
        }

        public int CheckEventListIdInEventTypeQuestion(TransactionManager transactionManager)
        {
            // 0 is the result when @Result is null or DBNull.
            int RetVal = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database
                    : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand command = database.GetStoredProcCommand("spCheckEventListIdInEventTypeQuestion");
                database.AddInParameter(command, "@EventListId", System.Data.DbType.Int32, eventListId);
                database.AddOutParameter(command, "@Result", System.Data.DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw new DataException("Transaction must be open before executing a query.");
                    database.ExecuteNonQuery(command, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteNonQuery(command);
                }

                // Checked after execution in both branches, since the read sits outside the
                // if/else.
                if ((command.Parameters["@Result"].Value != null) && (command.Parameters["@Result"].Value != System.DBNull.Value))
                {
                    // Converts through the string form, so any numeric type is accepted: a boxed
                    // Int32 3 becomes "3" and then 3, while a non-numeric string throws
                    // FormatException.
                    RetVal = Convert.ToInt32(command.Parameters["@Result"].Value.ToString());
                }
                return RetVal;
            }
            catch (Exception ex)
            {
                // Rethrows the caught exception with its type kept.
                throw ex;
            }
        }
        #endregion
    }
}
