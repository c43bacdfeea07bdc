/*
 * Reads and writes attendance entries, liability levels, cover groups, liability premiums and
 * per-policy scheme mappings through stored procedures run with Enterprise Library's Database. A
 * caller sets this class's properties and then calls one method. Each method builds a new
 * stored-procedure command from a subset of those properties, runs it, and returns a DataTable,
 * DataSet or int without writing anything back to the object. Every method takes an optional
 * TransactionManager. When one is given it must already be open, and it supplies both the Database
 * and the transaction. When it is null, a Database is created from the connection named by
 * ProgConstants.HoleInOneDbConnection and the command runs outside any caller transaction. The
 * save and update methods wrap failures in a new Exception with a context message, while the
 * populate, delete and check methods rethrow the caught exception unchanged.
 */
namespace HoleInOneCommon.DataObjects.Windows
{
    using System;
    using System.Data;
    using System.Data.Common;
    using Microsoft.Practices.EnterpriseLibrary.Data;
    using HoleInOneCommon.Utils;

    /// <summary>
    /// Serves as both a parameter holder and a data-access object. No method here assigns any
    /// field, so several calls can be made on one instance after setting properties once.
    /// Properties that are not reset keep their earlier values into the next call, including the
    /// shared flags and xmlString.
    /// </summary>
    public class PublicEmployerMaster
    {
        /// <summary>
        /// Each field backs the property of the same meaning one to one, with no validation. Until
        /// set, ints are 0, strings null and bools false, and those defaults are passed to the
        /// stored procedures exactly as they are.
        /// </summary>
        private int liabilitytypeId;
        private string liabilitytype;
        private int attendanceid;
        private string attendancedescription;
        private int attendancevalue;
        private int liabilitylevelid;
        private string liabilitylevdescription;
        private int liabilitylevvalue;
        private int groupid;
        private string groupname;
        private decimal premium;
        private int policyid;
        /// <summary>
        /// These three flags are read by the attendance save and update and by the liability-level
        /// save and update. Reusing one instance for both kinds of row therefore sends the same
        /// flag values to both unless they are set again in between.
        /// </summary>
        private bool isactive;
        private bool ispublicliability;
        private bool isemployerliability;
        private string xmlstring;
        private int ratingmatrixid;
        private int coverflag;

        /// <summary>
        /// Property to store Liability TypeId
        /// </summary>
        public int liabilityTypeId
        {
            // Read only by PopulateLiabilityPremium, where it is sent as @LiabilityTypeId together
            // with PolicyId and groupId.
            get { return this.liabilitytypeId; }
            set { this.liabilitytypeId = value; }
        }

        /// <summary>
        /// Property to store liability type
        /// </summary>
        public string liabilityType
        {
            get { return this.liabilitytype; }
            set { this.liabilitytype = value; }
        }

        /// <summary>
        /// Property to store attendance id
        /// </summary>
        public int attendanceId
        {
            // Identifies the attendance row for UpdateAttendanceData,
            // DeletePublicEmployerAttendance and CheckAttendanceIdInPublicLiabilityQuestion.
            // SaveAttendanceData does not send it.
            get { return this.attendanceid; }
            set { this.attendanceid = value; }
        }

        /// <summary>
        /// Property to store attendance description
        /// </summary>
        public string attendanceDescription
        {
            get { return this.attendancedescription; }
            set { this.attendancedescription = value; }
        }

        /// <summary>
        /// Property to store attendance value
        /// </summary>
        public int attendanceValue
        {
            // Together with attendanceDescription and the three flags, this makes up the
            // attendance row sent by SaveAttendanceData and UpdateAttendanceData.
            get { return this.attendancevalue; }
            set { this.attendancevalue = value; }
        }

        /// <summary>
        /// Property to store liability level id
        /// </summary>
        public int liabilityLevelId
        {
            // Identifies the liability-level row for UpdateLiabilityLevels,
            // DeletePublicEmployerSumAssured and CheckLiabilityLevelInPublicLiabilityQuestion.
            // SaveLiabilityLevels does not send it.
            get { return this.liabilitylevelid; }
            set { this.liabilitylevelid = value; }
        }

        /// <summary>
        /// Property to store liability level description
        /// </summary>
        public string liabilityLevelDescription
        {
            get { return this.liabilitylevdescription; }
            set { this.liabilitylevdescription = value; }
        }

        /// <summary>
        /// Property to store liability level value
        /// </summary>
        public int liabilityLevelValue
        {
            // Together with liabilityLevelDescription and the three flags, this makes up the
            // liability-level row sent by SaveLiabilityLevels and UpdateLiabilityLevels.
            get { return this.liabilitylevvalue; }
            set { this.liabilitylevvalue = value; }
        }

        /// <summary>
        /// Property to store groupid
        /// </summary>
        public int groupId
        {
            // Sent as @CoverGroupid, and only by PopulateLiabilityPremium.
            get { return this.groupid; }
            set { this.groupid = value; }
        }

        /// <summary>
        /// Property to store groupname
        /// </summary>
        public string groupName
        {
            get { return this.groupname; }
            set { this.groupname = value; }
        }

        /// <summary>
        /// Property to store premium
        /// </summary>
        public decimal Premium
        {
            get { return this.premium; }
            set { this.premium = value; }
        }

        /// <summary>
        /// Property to store PolicyId
        /// </summary>
        public int PolicyId
        {
            // Sent as @PolicyMasterId by PopulateLiabilityPremium, both PopulateScheme...Mapping
            // methods and both SaveScheme...Mapping methods, so it must be set before any of those
            // five.
            get { return this.policyid; }
            set { this.policyid = value; }
        }

        /// <summary>
        /// Property to store Isactive
        /// </summary>
        public bool isActive
        {
            get { return this.isactive; }
            set { this.isactive = value; }
        }

        /// <summary>
        /// Property to store Is Public Liability
        /// </summary>
        public bool isPublicLiability
        {
            get { return this.ispublicliability; }
            set { this.ispublicliability = value; }
        }

        /// <summary>
        /// Property to store isEmployerLiability
        /// </summary>
        public bool isEmployerLiability
        {
            get { return this.isemployerliability; }
            set { this.isemployerliability = value; }
        }

        /// <summary>
        /// Property to store XmlString
        /// </summary>
        public string xmlString
        {
            get { return this.xmlstring; }
            set { this.xmlstring = value; }
        }

        /// <summary>
        /// Property to store ratingscheme matrix id
        /// </summary>
        public int ratingMatrixId
        {
            get { return this.ratingmatrixid; }
            set { this.ratingmatrixid = value; }
        }

        /// <summary> 
        /// Property to store cover flag
        /// </summary>
        public int coverFlag
        {
            get { return this.coverflag; }
            set { this.coverflag = value; }
        }


        /// <summary>
        /// This function is used to Populate AttendanceData
        /// </summary>
        /// <returns>datatable</returns>
        public DataTable PopulateAttendanceData(TransactionManager transactionManager)
        {
            // Runs spPopulateAttendance with no parameters and returns only the first table of the
            // resulting DataSet. If the procedure returns no result set, Tables[0] throws
            // IndexOutOfRangeException, which the catch then rethrows.
            try
            {
                DataTable resultDt;

                // Uses the caller's Database when a TransactionManager is given, so the command
                // targets the same database as that transaction. Otherwise it creates a Database
                // from the configured connection name.
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand attendanceDbCmd = dataBase.GetStoredProcCommand("spPopulateAttendance");

                if (transactionManager != null)
                {
                    // The check comes after the command is built but before anything is sent, so a
                    // closed transaction means no database call at all. Because it sits inside the
                    // try, the DataException reaches the catch below.
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    // Passing TransactionObject runs the command on the caller's transaction, so
                    // it takes part in whatever that caller later commits or rolls back.
                    resultDt = dataBase.ExecuteDataSet(attendanceDbCmd, transactionManager.TransactionObject).Tables[0];

                }
                else
                {
                    // With no TransactionManager, the command runs on a connection that Enterprise
                    // Library opens for this call alone.
                    resultDt = dataBase.ExecuteDataSet(attendanceDbCmd).Tables[0];
                }

                return resultDt;
            }
            catch (Exception exception)
            {

                // Rethrows the same exception object, so callers see its original type, for
                // example the DataException from a closed transaction.
                throw exception;
            }
        }

        /// <summary>
        /// This function is used to Save Attendance details
        /// </summary>
        /// <returns>integer</returns>
        public int SaveAttendanceData(TransactionManager transactionManager)
        {
            // -1 is the result when the procedure leaves @AttendanceResult as null or DBNull.
            // Otherwise the output value replaces it.
            int result = -1;

            try
            {
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand attendanceCreateDbCmd = dataBase.GetStoredProcCommand("spCreateAttendance");

                // The inserted row is taken entirely from properties: attendanceValue,
                // attendanceDescription, isActive, isPublicLiability and isEmployerLiability.
                dataBase.AddInParameter(attendanceCreateDbCmd, "@Value", DbType.String, attendanceValue);
                dataBase.AddInParameter(attendanceCreateDbCmd, "@Description", DbType.String, attendanceDescription);
                dataBase.AddInParameter(attendanceCreateDbCmd, "@IsActive", DbType.Boolean, isActive);
                dataBase.AddInParameter(attendanceCreateDbCmd, "@IsPublicLiability", DbType.Boolean, isPublicLiability);
                dataBase.AddInParameter(attendanceCreateDbCmd, "@IsEmployerLiability", DbType.Boolean, isEmployerLiability);
                // @CreatedBy is given a null value, so no creator id comes from this object.
                dataBase.AddInParameter(attendanceCreateDbCmd, "@CreatedBy", DbType.Int32, null);
                // Declares a 4-byte Int32 output parameter, which the procedure fills and the code
                // reads back after ExecuteNonQuery.
                dataBase.AddOutParameter(attendanceCreateDbCmd, "@AttendanceResult", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    dataBase.ExecuteNonQuery(attendanceCreateDbCmd, transactionManager.TransactionObject);

                    // Both checks guard the cast, because an unset output comes back as DBNull.
                    // The direct (Int32) cast needs the boxed value to be an Int32, which the
                    // DbType.Int32 declaration gives.
                    if (attendanceCreateDbCmd.Parameters["@AttendanceResult"].Value != null && attendanceCreateDbCmd.Parameters["@AttendanceResult"].Value != DBNull.Value)
                        result = (Int32)attendanceCreateDbCmd.Parameters["@AttendanceResult"].Value;
                }
                else
                {
                    dataBase.ExecuteNonQuery(attendanceCreateDbCmd);
                    if (attendanceCreateDbCmd.Parameters["@AttendanceResult"].Value != null && attendanceCreateDbCmd.Parameters["@AttendanceResult"].Value != DBNull.Value)
                        result = (Int32)attendanceCreateDbCmd.Parameters["@AttendanceResult"].Value;
                }

                return result;
            }
            catch (Exception exception)
            {

                // Wraps the failure and keeps the original as InnerException. For example, a
                // closed transaction produces the message "Failed to Insert Attendance Details in
                // the database.\nReason: Transaction must be open before executing a query." with
                // the DataException inside it.
                string errorMessage = string.Format("Failed to Insert Attendance Details in the database.\nReason: {0}", exception.Message);

                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function is used to Update Attendance details
        /// </summary>
        /// <returns>integer</returns>
        public int UpdateAttendanceData(TransactionManager transactionManager)
        {
            // Follows the same steps as SaveAttendanceData, but runs spUpdateAttendance and adds
            // @AttendanceId to select the row. It returns -1 if @AttendanceResult comes back
            // unset.
            int result = -1;

            try
            {
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand attendanceUpdateDbCmd = dataBase.GetStoredProcCommand("spUpdateAttendance");
                dataBase.AddInParameter(attendanceUpdateDbCmd, "@AttendanceId", DbType.Int32, attendanceId);
                dataBase.AddInParameter(attendanceUpdateDbCmd, "@Value", DbType.String, attendanceValue);
                dataBase.AddInParameter(attendanceUpdateDbCmd, "@Description", DbType.String, attendanceDescription);
                dataBase.AddInParameter(attendanceUpdateDbCmd, "@IsActive", DbType.Boolean, isActive);
                dataBase.AddInParameter(attendanceUpdateDbCmd, "@IsPublicLiability", DbType.Boolean, isPublicLiability);
                dataBase.AddInParameter(attendanceUpdateDbCmd, "@IsEmployerLiability", DbType.Boolean, isEmployerLiability);
                // @LastEditedBy is given a null value, in the same way @CreatedBy is on insert.
                dataBase.AddInParameter(attendanceUpdateDbCmd, "@LastEditedBy", DbType.Int32, null);
                dataBase.AddOutParameter(attendanceUpdateDbCmd, "@AttendanceResult", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    dataBase.ExecuteNonQuery(attendanceUpdateDbCmd, transactionManager.TransactionObject);
                    // The output is read only after ExecuteNonQuery has returned, because output
                    // parameter values are filled in once execution completes.
                    if (attendanceUpdateDbCmd.Parameters["@AttendanceResult"].Value != null && attendanceUpdateDbCmd.Parameters["@AttendanceResult"].Value != DBNull.Value)
                        result = (Int32)attendanceUpdateDbCmd.Parameters["@AttendanceResult"].Value;
                }
                else
                {
                    dataBase.ExecuteNonQuery(attendanceUpdateDbCmd);
                    if (attendanceUpdateDbCmd.Parameters["@AttendanceResult"].Value != null && attendanceUpdateDbCmd.Parameters["@AttendanceResult"].Value != DBNull.Value)
                        result = (Int32)attendanceUpdateDbCmd.Parameters["@AttendanceResult"].Value;
                }

                return result;
            }
            catch (Exception exception)
            {

                // Keeps the original exception as InnerException and puts its message after the
                // update-specific prefix.
                string errorMessage = string.Format("Failed to Update Attendance Details in the database.\nReason: {0}", exception.Message);

                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function is used to Populate Liability Levels
        /// </summary>
        /// <returns>datatable</returns>
        public DataTable PopulateLiabilityLevels(TransactionManager transactionManager)
        {
            // Runs spPopulateLiabilityLevels with no parameters and returns the first table,
            // following the same transaction rules as PopulateAttendanceData.
            try
            {
                DataTable resultDt;

                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand liabilityLevelsDbCmd = dataBase.GetStoredProcCommand("spPopulateLiabilityLevels");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    resultDt = dataBase.ExecuteDataSet(liabilityLevelsDbCmd, transactionManager.TransactionObject).Tables[0];

                }
                else
                {
                    resultDt = dataBase.ExecuteDataSet(liabilityLevelsDbCmd).Tables[0];
                }

                return resultDt;
            }
            catch (Exception exception)
            {

                // Rethrows unchanged, as the other populate methods do.
                throw exception;
            }
        }

        /// <summary>
        /// This function is used to Save Liability Levels details
        /// </summary>
        /// <returns>integer</returns>
        public int SaveLiabilityLevels(TransactionManager transactionManager)
        {
            // Follows the same pattern as SaveAttendanceData, but the row comes from the
            // liability-level properties and the id is read from @LiabilityResult. It stays -1
            // when that output is unset.
            int result = -1;

            try
            {
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand liabilityLevelCreateDbCmd = dataBase.GetStoredProcCommand("spCreateLiabilityLevel");

                // The three flag properties sent here are the same ones the attendance methods
                // send.
                dataBase.AddInParameter(liabilityLevelCreateDbCmd, "@Value", DbType.String, liabilityLevelValue);
                dataBase.AddInParameter(liabilityLevelCreateDbCmd, "@Description", DbType.String, liabilityLevelDescription);
                dataBase.AddInParameter(liabilityLevelCreateDbCmd, "@IsActive", DbType.Boolean, isActive);
                dataBase.AddInParameter(liabilityLevelCreateDbCmd, "@IsPublicLiability", DbType.Boolean, isPublicLiability);
                dataBase.AddInParameter(liabilityLevelCreateDbCmd, "@IsEmployerLiability", DbType.Boolean, isEmployerLiability);
                dataBase.AddInParameter(liabilityLevelCreateDbCmd, "@CreatedBy", DbType.Int32, null);
                dataBase.AddOutParameter(liabilityLevelCreateDbCmd, "@LiabilityResult", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    dataBase.ExecuteNonQuery(liabilityLevelCreateDbCmd, transactionManager.TransactionObject);

                    // The output is read on the transactional path and again in the else branch,
                    // so both paths return the same kind of value.
                    if (liabilityLevelCreateDbCmd.Parameters["@LiabilityResult"].Value != null && liabilityLevelCreateDbCmd.Parameters["@LiabilityResult"].Value != DBNull.Value)
                        result = (Int32)liabilityLevelCreateDbCmd.Parameters["@LiabilityResult"].Value;
                }
                else
                {
                    dataBase.ExecuteNonQuery(liabilityLevelCreateDbCmd);
                    if (liabilityLevelCreateDbCmd.Parameters["@LiabilityResult"].Value != null && liabilityLevelCreateDbCmd.Parameters["@LiabilityResult"].Value != DBNull.Value)
                        result = (Int32)liabilityLevelCreateDbCmd.Parameters["@LiabilityResult"].Value;
                }

                return result;
            }
            catch (Exception exception)
            {

                // Wraps the failure with an insert-specific message and keeps the original as
                // InnerException.
                string errorMessage = string.Format("Failed to Insert Liability Levels in the database.\nReason: {0}", exception.Message);

                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function is used to Update Liability Levels details
        /// </summary>
        /// <returns>integer</returns>
        public int UpdateLiabilityLevels(TransactionManager transactionManager)
        {
            // Runs spUpdateLiabilityLevel keyed by liabilityLevelId with the same row values as
            // SaveLiabilityLevels. It returns @LiabilityResult, or -1 when that is null or DBNull.
            int result = -1;

            try
            {
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand liabilityLevelUpdateDbCmd = dataBase.GetStoredProcCommand("spUpdateLiabilityLevel");

                dataBase.AddInParameter(liabilityLevelUpdateDbCmd, "@LiabilityLevelId", DbType.Int32, liabilityLevelId);
                dataBase.AddInParameter(liabilityLevelUpdateDbCmd, "@Value", DbType.String, liabilityLevelValue);
                dataBase.AddInParameter(liabilityLevelUpdateDbCmd, "@Description", DbType.String, liabilityLevelDescription);
                dataBase.AddInParameter(liabilityLevelUpdateDbCmd, "@IsActive", DbType.Boolean, isActive);
                dataBase.AddInParameter(liabilityLevelUpdateDbCmd, "@IsPublicLiability", DbType.Boolean, isPublicLiability);
                dataBase.AddInParameter(liabilityLevelUpdateDbCmd, "@IsEmployerLiability", DbType.Boolean, isEmployerLiability);
                dataBase.AddInParameter(liabilityLevelUpdateDbCmd, "@LastEditedBy", DbType.Int32, null);
                dataBase.AddOutParameter(liabilityLevelUpdateDbCmd, "@LiabilityResult", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    dataBase.ExecuteNonQuery(liabilityLevelUpdateDbCmd, transactionManager.TransactionObject);
                    if (liabilityLevelUpdateDbCmd.Parameters["@LiabilityResult"].Value != null && liabilityLevelUpdateDbCmd.Parameters["@LiabilityResult"].Value != DBNull.Value)
                        result = (Int32)liabilityLevelUpdateDbCmd.Parameters["@LiabilityResult"].Value;
                }
                else
                {
                    dataBase.ExecuteNonQuery(liabilityLevelUpdateDbCmd);
                    if (liabilityLevelUpdateDbCmd.Parameters["@LiabilityResult"].Value != null && liabilityLevelUpdateDbCmd.Parameters["@LiabilityResult"].Value != DBNull.Value)
                        result = (Int32)liabilityLevelUpdateDbCmd.Parameters["@LiabilityResult"].Value;
                }

                return result;
            }
            catch (Exception exception)
            {

                // Wraps the failure and keeps the original as InnerException.
                string errorMessage = string.Format("Failed to Update Liability Level Details in the database.\nReason: {0}", exception.Message);

                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function is used to Populate Scheme Group details
        /// </summary>
        /// <returns>dataset</returns>
        public DataSet PopulateGroupDetails(TransactionManager transactionManager)
        {
            // Unlike the DataTable populate methods, this returns the whole DataSet, so every
            // result set from spPopulatCoverGroupDetails reaches the caller. It also avoids a
            // Tables[0] failure when there are no rows.
            try
            {
                DataSet resultDs;

                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand groupsDbCmd = dataBase.GetStoredProcCommand("spPopulatCoverGroupDetails");

                // The filter comes from ratingMatrixId and coverFlag. If they were not set, both
                // are sent as 0.
                dataBase.AddInParameter(groupsDbCmd, "@RatingMatrixId", DbType.Int32, ratingMatrixId);
                dataBase.AddInParameter(groupsDbCmd, "@CoverFlag", DbType.Int32, coverFlag);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    resultDs = dataBase.ExecuteDataSet(groupsDbCmd, transactionManager.TransactionObject);

                }
                else
                {
                    resultDs = dataBase.ExecuteDataSet(groupsDbCmd);
                }

                return resultDs;
            }
            catch (Exception exception)
            {

                // Rethrows unchanged.
                throw exception;
            }
        }

        /// <summary>
        /// This function is used to Populate Liability Premium
        /// </summary>
        /// <returns>dataset</returns>
        public DataSet PopulateLiabilityPremium(TransactionManager transactionManager)
        {
            // Returns every result set from spPopulateLiabilityPremium, filtered by PolicyId,
            // groupId and liabilityTypeId. All three must be set first, since unset ints are sent
            // as 0.
            try
            {
                DataSet resultDs;

                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand liabilityPremiumDbCmd = dataBase.GetStoredProcCommand("spPopulateLiabilityPremium");
                dataBase.AddInParameter(liabilityPremiumDbCmd, "@PolicyMasterId", DbType.Int32, PolicyId);
                dataBase.AddInParameter(liabilityPremiumDbCmd, "@CoverGroupid", DbType.Int32, groupId);
                dataBase.AddInParameter(liabilityPremiumDbCmd, "@LiabilityTypeId", DbType.Int32, liabilityTypeId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    resultDs = dataBase.ExecuteDataSet(liabilityPremiumDbCmd, transactionManager.TransactionObject);

                }
                else
                {
                    resultDs = dataBase.ExecuteDataSet(liabilityPremiumDbCmd);
                }

                return resultDs;
            }
            catch (Exception exception)
            {

                // Rethrows unchanged.
                throw exception;
            }
        }

        /// <summary>
        /// This function is used to Populate Scheme Attendance
        /// </summary>
        /// <returns>datatable</returns>
        public DataTable PopulateSchemeAttendanceMapping(TransactionManager transactionManager)
        {
            // Returns the first table of spPopulateSchemeAttendance for the policy in PolicyId. It
            // uses the same Database and transaction choice as the other methods.
            try
            {
                DataTable resultDt;

                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand schemeAttendanceDbCmd = dataBase.GetStoredProcCommand("spPopulateSchemeAttendance");

                dataBase.AddInParameter(schemeAttendanceDbCmd, "@PolicyMasterId", DbType.Int32, PolicyId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    resultDt = dataBase.ExecuteDataSet(schemeAttendanceDbCmd, transactionManager.TransactionObject).Tables[0];

                }
                else
                {
                    resultDt = dataBase.ExecuteDataSet(schemeAttendanceDbCmd).Tables[0];
                }

                return resultDt;
            }
            catch (Exception exception)
            {

                // Rethrows unchanged.
                throw exception;
            }
        }

        /// <summary>
        /// This function is used to Populate Scheme Liability Level
        /// </summary>
        /// <returns>datatable</returns>
        public DataTable PopulateSchemeLiabilityLevelMapping(TransactionManager transactionManager)
        {
            // Returns the first table of spPopulateSchemeLiabilityLevel for the policy in
            // PolicyId. Tables[0] throws if the procedure produces no result set.
            try
            {
                DataTable resultDt;

                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand schemeLiabilityDbCmd = dataBase.GetStoredProcCommand("spPopulateSchemeLiabilityLevel");

                dataBase.AddInParameter(schemeLiabilityDbCmd, "@PolicyMasterId", DbType.Int32, PolicyId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    resultDt = dataBase.ExecuteDataSet(schemeLiabilityDbCmd, transactionManager.TransactionObject).Tables[0];

                }
                else
                {
                    resultDt = dataBase.ExecuteDataSet(schemeLiabilityDbCmd).Tables[0];
                }

                return resultDt;
            }
            catch (Exception exception)
            {

                // Rethrows unchanged.
                throw exception;
            }
        }

        /// <summary>
        /// This function is used to Save Liability Premium details
        /// </summary>
        /// <returns>integer</returns>
        public int SaveLiabilityPremium(TransactionManager transactionManager)
        {
            // Sends the whole premium payload as one XML string in xmlString and returns the
            // procedure's @Result. It returns -1 when @Result comes back null or DBNull.
            int result = -1;

            try
            {
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand premiumDbCmd = dataBase.GetStoredProcCommand("spSavePublicEmployerPremium");

                // xmlString is bound as DbType.String. A null value here reaches the procedure as
                // whatever the provider makes of a null parameter.
                dataBase.AddInParameter(premiumDbCmd, "@XMLPremium", DbType.String, xmlString);
                dataBase.AddOutParameter(premiumDbCmd, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    dataBase.ExecuteNonQuery(premiumDbCmd, transactionManager.TransactionObject);
                    if (premiumDbCmd.Parameters["@Result"].Value != null && premiumDbCmd.Parameters["@Result"].Value != DBNull.Value)
                        result = (Int32)premiumDbCmd.Parameters["@Result"].Value;
                }
                else
                {
                    dataBase.ExecuteNonQuery(premiumDbCmd);
                    if (premiumDbCmd.Parameters["@Result"].Value != null && premiumDbCmd.Parameters["@Result"].Value != DBNull.Value)
                        result = (Int32)premiumDbCmd.Parameters["@Result"].Value;
                }

                return result;
            }
            catch (Exception exception)
            {

                // Wraps the failure with a premium-specific message and keeps the original as
                // InnerException.
                string errorMessage = string.Format("Failed to Save Premium Details in the database.\nReason: {0}", exception.Message);

                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function is used to delete the public and employer attendance data
        /// </summary>
        /// <returns>Integer</returns>
        public int DeletePublicEmployerAttendance(TransactionManager transactionManager)
        {
            // Runs spDeleteAttendance for attendanceId. The returned int is the count that
            // ExecuteNonQuery reports for the procedure, not the value of the Result output
            // parameter.
            try
            {
                int result;

                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand attendanceDelDbCmd = dataBase.GetStoredProcCommand("spDeleteAttendance");
                dataBase.AddInParameter(attendanceDelDbCmd, "AttendanceId", DbType.Int32, attendanceId);
                dataBase.AddOutParameter(attendanceDelDbCmd, "Result", DbType.Int32, 4);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    // ExecuteNonQuery's return value becomes the method result directly. It has no
                    // -1 default the way the save methods do.
                    result = dataBase.ExecuteNonQuery(attendanceDelDbCmd, transactionManager.TransactionObject);
                }
                else
                {
                    result = dataBase.ExecuteNonQuery(attendanceDelDbCmd);
                }

                return result;
            }
            catch (Exception exception)
            {

                // Rethrows unchanged.
                throw exception;
            }
        }
        /// <summary>
        /// This function is used to delete the sum assured data
        /// </summary>
        /// <returns>Integer</returns>
        public int DeletePublicEmployerSumAssured(TransactionManager transactionManager)
        {

            // Despite the method name, this runs spDeleteLiabilityLevel keyed by liabilityLevelId.
            // It returns ExecuteNonQuery's count in the same way DeletePublicEmployerAttendance
            // does.
            try
            {
                int result;

                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand liabilityLevelDelDbCmd = dataBase.GetStoredProcCommand("spDeleteLiabilityLevel");
                dataBase.AddInParameter(liabilityLevelDelDbCmd, "LiabilityLevelId", DbType.Int32, liabilityLevelId);
                dataBase.AddOutParameter(liabilityLevelDelDbCmd, "Result", DbType.Int32, 4);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    result = dataBase.ExecuteNonQuery(liabilityLevelDelDbCmd, transactionManager.TransactionObject);
                }
                else
                {
                    result = dataBase.ExecuteNonQuery(liabilityLevelDelDbCmd);
                }

                return result;
            }
            catch (Exception exception)
            {

                // Rethrows unchanged.
                throw exception;
            }
        }

        /// <summary>
        /// This function is used to Save Scheme Liability Level Mapping
        /// </summary>
        /// <param name="transactionManager">instance of transmanager class</param> 
        /// <returns>integer value</returns>  
        public int SaveSchemeLiabilityLevelMapping(TransactionManager transactionManager)
        {
            // result starts at 1 and nothing changes it, so success returns 1 and failure shows up
            // only as the wrapped exception. No output parameter is read.
            int result = 1;
            try
            {
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand schemeLiabilityDbCmd = dataBase.GetStoredProcCommand("spSaveSchemeLiabilityLevelMapping");
                // The mapping rows for the policy travel as XML in xmlString, with PolicyId sent
                // separately as @PolicyMasterId.
                dataBase.AddInParameter(schemeLiabilityDbCmd, "@Xml", DbType.String, xmlString);
                dataBase.AddInParameter(schemeLiabilityDbCmd, "@PolicyMasterId", DbType.Int32, PolicyId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    dataBase.ExecuteNonQuery(schemeLiabilityDbCmd, transactionManager.TransactionObject);
                }
                else
                {
                    dataBase.ExecuteNonQuery(schemeLiabilityDbCmd);
                }
                return result;
            }
            catch (Exception exception)
            {
                // Wraps the failure and keeps the original as InnerException.
                string errorMessage = string.Format("Failed to Save Scheme LiabilityLevel Mapping in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }

        /// <summary>
        /// This function is used to Save Scheme Attendance Mapping
        /// </summary>
        /// <param name="transactionManager">instance of transmanager class</param> 
        /// <returns>integer value</returns>  
        public int SaveSchemeAttendanceMapping(TransactionManager transactionManager)
        {
            // Works the same way as SaveSchemeLiabilityLevelMapping, but runs
            // spSaveSchemeAttendanceMapping. It returns 1 whenever no exception occurs.
            int result = 1;
            try
            {
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand schemeAttendanceDbCmd = dataBase.GetStoredProcCommand("spSaveSchemeAttendanceMapping");
                // xmlString must hold the attendance mapping XML at this point. If it still holds
                // the liability-level or premium XML from an earlier call on this instance, that
                // text is sent instead.
                dataBase.AddInParameter(schemeAttendanceDbCmd, "@Xml", DbType.String, xmlString);
                dataBase.AddInParameter(schemeAttendanceDbCmd, "@PolicyMasterId", DbType.Int32, PolicyId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }

                    dataBase.ExecuteNonQuery(schemeAttendanceDbCmd, transactionManager.TransactionObject);
                }
                else
                {
                    dataBase.ExecuteNonQuery(schemeAttendanceDbCmd);
                }
                return result;
            }
            catch (Exception exception)
            {
                // Wraps the failure and keeps the original as InnerException.
                string errorMessage = string.Format("Failed to Save Scheme Attendance Mapping in the database.\nReason: {0}", exception.Message);
                throw new Exception(errorMessage, exception);
            }
        }
   
        /// <summary>
        /// This function is used to Check Attendance Id In Public Liability Question
        /// </summary>
        /// <param name="transactionManager">instance of transmanager class</param>
        /// <returns>integer value</returns>
        public int CheckAttendanceIdInPublicLiabilityQuestion(TransactionManager transactionManager)
        {
            // 0 is returned when @Result comes back null or DBNull. Otherwise the procedure's
            // value is returned for attendanceId.
            int result = 0;
            try
            {
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCmd = dataBase.GetStoredProcCommand("spCheckAttendanceIdInPublicLiabilityQuestion");
                dataBase.AddInParameter(dbCmd, "@AttendanceId", DbType.Int32, attendanceId);
                dataBase.AddOutParameter(dbCmd, "@Result", DbType.Int32, 4);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }
                    dataBase.ExecuteNonQuery(dbCmd, transactionManager.TransactionObject);
                }
                else
                {
                    dataBase.ExecuteNonQuery(dbCmd);
                }
                // The output is read once, after whichever branch ran, so both paths share one
                // conversion.
                if (dbCmd.Parameters["@Result"].Value != null && dbCmd.Parameters["@Result"].Value != DBNull.Value)
                    result = Convert.ToInt32(dbCmd.Parameters["@Result"].Value.ToString());
                return result;
            }
            catch (Exception exception)
            {
                // Rethrows unchanged, including any conversion error.
                throw exception;
            }
        }

        /// <summary>
        /// This function is used to Check LiabilityLevel Id In Public Liability Question
        /// </summary>
        /// <param name="transactionManager">instance of transmanager class</param>
        /// <returns>integer value</returns>
        public int CheckLiabilityLevelInPublicLiabilityQuestion(TransactionManager transactionManager)
        {
            // Follows the same pattern as CheckAttendanceIdInPublicLiabilityQuestion, but sends
            // liabilityLevelId to spCheckLiabilityLevelIdInPublicLiabilityQuestion. It returns 0
            // when @Result is unset.
            int result = 0;
            try
            {
                Database dataBase = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCmd = dataBase.GetStoredProcCommand("spCheckLiabilityLevelIdInPublicLiabilityQuestion");
                dataBase.AddInParameter(dbCmd, "@LiabilityLevelId", DbType.Int32, liabilityLevelId);
                dataBase.AddOutParameter(dbCmd, "@Result", DbType.Int32, 4);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw (new DataException("Transaction must be open before executing a query."));
                    }
                    dataBase.ExecuteNonQuery(dbCmd, transactionManager.TransactionObject);
                }
                else
                {
                    dataBase.ExecuteNonQuery(dbCmd);
                }
                // This is the same null and DBNull guard and text-based conversion as the
                // attendance check, so non-Int32 outputs still convert.
                if (dbCmd.Parameters["@Result"].Value != null && dbCmd.Parameters["@Result"].Value != DBNull.Value)
                    result = Convert.ToInt32(dbCmd.Parameters["@Result"].Value.ToString());
                return result;
            }
            catch (Exception exception)
            {
                // Rethrows unchanged.
                throw exception;
            }
        }
    }
}
