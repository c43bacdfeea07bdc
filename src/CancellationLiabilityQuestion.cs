/*
 * Holds the answers and figures for the cancellation-liability part of a quotation, and looks up
 * two rates from the database. Both lookup methods pass the instance's current country, event,
 * month, person-count and policy-master values as stored procedure parameters, so callers must set
 * those properties before calling. When a TransactionManager is given, the lookup runs in its
 * transaction, which must already be open; otherwise a database is created from the configured
 * connection name. GetCancellationRating returns the first result table or null, and
 * GetNonAppearanceRating returns a decimal that falls back to 0.
 */
using HoleInOneCommon;
using System;
using System.Data;
using System.Data.SqlTypes;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Data.Common;
using HoleInOneCommon.Utils;

namespace  HoleInOneCommon.DataObjects
{
    public class CancellationLiabilityQuestion
    {
        int cancellationLiabilityId_ = 0;
        int quotationId_ = 0;
        int nonAppearanceId_ = 0;
        decimal sumInsured_ = 0;
        decimal costAndExpenses_ = 0;
        decimal profit_ = 0;
        /// <summary>
        /// The yes/no answers are nullable and start as null, so an unanswered question can be told
        /// apart from an explicit false.
        /// </summary>
        bool? isInsuringRevenue_ = null;
        bool? isVenueFlooded_ = null;
        string floodDescription_ = null;
        string basisForCancellation_ = null;
        bool nonAppearanceofKeyPersons_ = false;
        int cancellationTypeFlag_ = 0;
        int monthId_ = 0;
        int inSuredCountryId_ = 0;
        int eventTypeId_ = 0;
        int venueCountryId_ = 0;
        int ratingTypeId_ = 0;
        /// <summary>
        /// Nothing in this class computes the rating and premium fields; they are only stored and
        /// read through their properties.
        /// </summary>
        decimal cancellationPremium_ = 0;
        decimal cancellationRating_ = 0;
        int  noOFPersons_ = 0;
        decimal nonAppearanceRating_ = 0;
        decimal nonAppearancePremium_ = 0;
        decimal totalPremium_ = 0;
        bool? question53a_ = null;
        bool? question53b_ = null;
        bool? question53c_ = null;
        bool? question53d_ = null;
        bool? question53e_ = null;
        bool? question54_ = null;
        int policyMasterId_ = 0;
        bool? radCancellationNotice_ = null;

        public int cancellationLiabilityId
        {
            get { return cancellationLiabilityId_; }
            set { cancellationLiabilityId_ = value; }
        }

        public int quotationId
        {
            get { return quotationId_; }
            set { quotationId_ = value; }
        }

        public int nonAppearanceId
        {
            get { return nonAppearanceId_; }
            set { nonAppearanceId_ = value; }
        }

        public decimal sumInsured
        {
            get { return sumInsured_; }
            set { sumInsured_ = value; }
        }

        public decimal costAndExpenses
        {
            get { return costAndExpenses_; }
            set { costAndExpenses_ = value; }
        }

        public decimal profit
        {
            get { return profit_; }
            set { profit_ = value; }
        }

        public bool? isInsuringRevenue
        {
            get { return isInsuringRevenue_; }
            set { isInsuringRevenue_ = value; }
        }

        public bool? isVenueFlooded
        {
            get { return isVenueFlooded_; }
            set { isVenueFlooded_ = value; }
        }

        public string floodDescription
        {
            get { return floodDescription_; }
            set { floodDescription_ = value; }
        }

        public string basisForCancellation
        {
            get { return basisForCancellation_; }
            set { basisForCancellation_ = value; }
        }

        public bool nonAppearanceofKeyPersons
        {
            get { return nonAppearanceofKeyPersons_; }
            set { nonAppearanceofKeyPersons_ = value; }
        }

        public int cancellationTypeFlag
        {
            get { return cancellationTypeFlag_; }
            set { cancellationTypeFlag_ = value; }
        }

        public int monthId
        {
            get { return monthId_; }
            set { monthId_ = value; }
        }

        public int inSuredCountryId
        {
            get { return inSuredCountryId_; }
            set { inSuredCountryId_ = value; }
        }

        public int eventTypeId
        {
            get { return eventTypeId_; }
            set { eventTypeId_ = value; }
        }

        public int venueCountryId
        {
            get { return venueCountryId_; }
            set { venueCountryId_ = value; }
        }

        public int ratingTypeId
        {
            get { return ratingTypeId_; }
            set { ratingTypeId_ = value; }
        }

        public decimal cancellationPremium
        {
            get { return cancellationPremium_; }
            set { cancellationPremium_ = value; }
        }

        public decimal cancellationRating
        {
            get { return cancellationRating_; }
            set { cancellationRating_ = value; }
        }

        public int noOFPersons
        {
            get { return noOFPersons_; }
            set { noOFPersons_ = value; }
        }

        public decimal nonAppearanceRating
        {
            get { return nonAppearanceRating_; }
            set { nonAppearanceRating_ = value; }
        }

        public decimal nonAppearancePremium
        {
            get { return nonAppearancePremium_; }
            set { nonAppearancePremium_ = value; }
        }

        public decimal totalPremium
        {
            get { return totalPremium_; }
            set { totalPremium_ = value; }
        }

        public bool? question53a
        {
            get { return question53a_; }
            set { question53a_ = value; }
        }

        public bool? question53b
        {
            get { return question53b_; }
            set { question53b_ = value; }
        }

        public bool? question53c
        {
            get { return question53c_; }
            set { question53c_ = value; }
        }

        public bool? question53d
        {
            get { return question53d_; }
            set { question53d_ = value; }
        }

        public bool? question53e
        {
            get { return question53e_; }
            set { question53e_ = value; }
        }

        public bool? question54
        {
            get { return question54_; }
            set { question54_ = value; }
        }

        public int policyMasterId
        {
            get { return policyMasterId_; }
            set { policyMasterId_ = value; }
        }
        public bool? radCancellationNotice
        {
            get { return radCancellationNotice_; }
            set { radCancellationNotice_ = value; }
        }

        /// <summary>
        /// Runs spGetCancellationPremium with six parameters taken from this instance's fields and
        /// returns the first table of the result, or null when the procedure returns no tables.
        /// </summary>
        public DataTable GetCancellationRating(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;
            DataSet ds = new DataSet();
            DataTable dt = null;
            try
            {
                // Taking the database from the transaction manager keeps the command on the same
                // connection and transaction as the caller's other work; without a manager, a
                // database is created from the connection name in ProgConstants.
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommnd = database.GetStoredProcCommand("spGetCancellationPremium");
                // The parameter names must match those the stored procedure declares; here the
                // cancellation type flag fills @eventtype.
                database.AddInParameter(dbCommnd, "@eventtype", DbType.Int32, cancellationTypeFlag);
                database.AddInParameter(dbCommnd, "@inSuredCountryId", DbType.Int32, inSuredCountryId);
                database.AddInParameter(dbCommnd, "@venueCountryId", DbType.Int32, venueCountryId);
                database.AddInParameter(dbCommnd, "@eventTypeId", DbType.Int32, eventTypeId);
                database.AddInParameter(dbCommnd, "@eventMonth", DbType.Int32, monthId);
                database.AddInParameter(dbCommnd, "@policyMasterId", DbType.Int32, policyMasterId);

                if (transactionManager != null)
                {
                    // A closed transaction is rejected before any query is sent, so callers must
                    // open the TransactionManager first.
                    if (!transactionManager.IsOpen) throw new DataException("Transaction must be open before executing a query.");
                    ds = database.ExecuteDataSet(dbCommnd, transactionManager.TransactionObject);
                    // dt is set only when the data set has at least one table; in every other case
                    // it stays null, so callers must check for null before reading rows.
                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            dt = database.ExecuteDataSet(dbCommnd, transactionManager.TransactionObject).Tables[0];
                        }
                    }
                }
                else
                {
                    // Without a transaction manager, the command runs on its own against the newly
                    // created database.
                    ds = database.ExecuteDataSet(dbCommnd);

                    if (ds != null)
                    {
                        if (ds.Tables.Count > 0)
                        {
                            dt = database.ExecuteDataSet(dbCommnd).Tables[0];

                        }
                    }

                }
                return dt;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                if (dbConnection != null) { dbConnection.Close(); dbConnection = null; }
            }
        }
        /// <summary>
        /// Runs spGetNonAppearanceRating with five parameters from this instance and returns its
        /// scalar result as a decimal, or 0 when nothing usable comes back.
        /// </summary>
        public decimal GetNonAppearanceRating(TransactionManager transactionManager)
        {
            DbConnection dbConnection = null;

            // Stays 0 unless a scalar that is neither null nor DBNull is returned and its text
            // parses as a decimal.
            decimal nonAppearanceRating = 0;
            try
            {
                Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommnd = database.GetStoredProcCommand("spGetNonAppearanceRating");
                database.AddInParameter(dbCommnd, "@inSuredCountryId", DbType.Int32, inSuredCountryId);
                database.AddInParameter(dbCommnd, "@venueCountryId", DbType.Int32, venueCountryId);
                database.AddInParameter(dbCommnd, "@eventTypeId", DbType.Int32, eventTypeId);
                database.AddInParameter(dbCommnd, "@noOfPersons", DbType.Int32, noOFPersons);
                database.AddInParameter(dbCommnd, "@policyMasterId", DbType.Int32, policyMasterId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen) throw new DataException("Transaction must be open before executing a query.");
                    // The result is checked against both null (no rows) and DBNull (a SQL NULL)
                    // before its text is parsed; for example, a scalar of 2.75 becomes "2.75" and
                    // parses to 2.75, while a DBNull result leaves the rating at 0.
                    if (database.ExecuteScalar(dbCommnd, transactionManager.TransactionObject) != null && database.ExecuteScalar(dbCommnd, transactionManager.TransactionObject) != DBNull.Value)
                    { decimal.TryParse(database.ExecuteScalar(dbCommnd, transactionManager.TransactionObject).ToString(), out nonAppearanceRating); }
                }
                else
                {
                    // Same null, DBNull and parse checks as the transactional path, but without a
                    // transaction.
                    if (database.ExecuteScalar(dbCommnd) != null && database.ExecuteScalar(dbCommnd) != DBNull.Value)
                    { decimal.TryParse(database.ExecuteScalar(dbCommnd).ToString(), out nonAppearanceRating); }
                }
                return nonAppearanceRating;
            }
            catch (Exception ex) { throw ex; }
            finally
            {
                if (dbConnection != null) { dbConnection.Close(); dbConnection = null; }
            }
        }
    }
}
