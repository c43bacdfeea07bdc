/*
 * Holds one hole-in-one record as plain settable properties and moves it to and from the database
 * through two stored procedures. PopulateHoleInOne sends only DeclarationId and returns the first
 * result set as a DataTable; CreateUpdateHoleInOne sends the property values as input parameters
 * and discards any result. Both methods run either inside the caller's TransactionManager, which
 * must already be open, or on a fresh Database built from the configured connection name with no
 * transaction. Any failure, including the open-transaction check, comes back as a plain Exception
 * that wraps the original as its inner exception.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects.Windows
{
    /// <summary>
    /// Property bag plus data access: callers fill the properties, then call CreateUpdateHoleInOne,
    /// or set DeclarationId and call PopulateHoleInOne; nothing is loaded into the properties from
    /// the returned table.
    /// </summary>
    public class HoleInOne
    {
        private int? holeInOneDetailsId;
        private int declarationId;
        private int quotationIdValue;
        private int noOfplayers;
        private int noOfRound;
        private int noOfAmateurs;
        private int noOfClub;
        private int noOfTour;
        /// <summary>
        /// Kept as free text and sent with DbType.String; no time parsing or checking happens in
        /// this class.
        /// </summary>
        private string firstTeeTime;
        private int mainHoleNumber;
        private int mainHoleLength;
        /// <summary>
        /// Prize values are strings throughout and are sent with DbType.String, so any numeric
        /// meaning is left to the stored procedure.
        /// </summary>
        private string mainHolePrizeValue;
        private string mainHolePrizeDescription;
        private int secondHoleNumber;
        private int secondHoleLength;
        private string secondPrizeValue;
        private string secondPrizeDescription;
        /// <summary>
        /// Each of the five extra holes has the same four fields; the length fields are spelled
        /// "Lenght", matching the parameter names they are sent under, so renaming one side alone
        /// would break the mapping.
        /// </summary>
        private int hole1HoleNumber;
        private int hole1HoleLenght;
        private string hole1PrizeValue;
        private int hole1AncillaryPrizeId;
        private int hole2HoleNumber;
        private int hole2HoleLenght;
        private string hole2PrizeValue;
        private int hole2AncillaryPrizeId;
        private int hole3HoleNumber;
        private int hole3HoleLenght;
        private string hole3PrizeValue;
        private int hole3AncillaryPrizeId;
        private int hole4HoleNumber;
        private int hole4HoleLenght;
        private string hole4PrizeValue;
        private int hole4AncillaryPrizeId;
        private int hole5HoleNumber;
        private int hole5HoleLenght;
        private string hole5PrizeValue;
        private int hole5AncillaryPrizeId;
        /// <summary>
        /// A char that was never assigned stays '\0' and is still sent, because
        /// CreateUpdateHoleInOne adds this parameter unconditionally.
        /// </summary>
        private char signRequired;
        private int signPackageVersionId;
        private string logoPath;
        private int invoiceBrokerId;
        private int invoiceAssuredId;
        private int invoiceVenueId;
        private char signOrdered;
        /// <summary>
        /// Both dates are nullable; CreateUpdateHoleInOne adds their parameters only when they have
        /// a value.
        /// </summary>
        private DateTime? signOrderDate;
        private DateTime? aHNODate;

        public int? HoleInOneDetailsId
        {
            get { return holeInOneDetailsId; }
            set { holeInOneDetailsId = value; }
        }

        /// <summary>
        /// The only value PopulateHoleInOne sends, so it must be set before that call.
        /// </summary>
        public int DeclarationId
        {
            get { return declarationId; }
            set { declarationId = value; }
        }
        /// <summary>
        /// Lower-case property over the quotationIdValue field; neither database method in this
        /// class passes it.
        /// </summary>
        public int quotationId
        {
            get { return quotationIdValue; }
            set { quotationIdValue = value; }
        }
        public int NoOfPlayers
        {
            get { return noOfplayers; }
            set { noOfplayers = value; }
        }
        public int NoOfRound
        {
            get { return noOfRound; }
            set { noOfRound = value; }
        }
        public int NoOfAmateurs
        {
            get { return noOfAmateurs; }
            set { noOfAmateurs = value; }
        }
        public int NoOfClub
        {
            get { return noOfClub; }
            set { noOfClub = value; }
        }
        public int NoOfTour
        {
            get { return noOfTour; }
            set { noOfTour = value; }
        }
        public string FirstTeeTime
        {
            get { return firstTeeTime; }
            set { firstTeeTime = value; }
        }
        public int MainHoleNumber
        {
            get { return mainHoleNumber; }
            set { mainHoleNumber = value; }
        }
        public int MainHoleLength
        {
            get { return mainHoleLength; }
            set { mainHoleLength = value; }
        }
        public string MainHolePrizeValue
        {
            get { return mainHolePrizeValue; }
            set { mainHolePrizeValue = value; }
        }
        public string MainHolePrizeDescription
        {
            get { return mainHolePrizeDescription; }
            set { mainHolePrizeDescription = value; }
        }
        public int SecondHoleNumber
        {
            get { return secondHoleNumber; }
            set { secondHoleNumber = value; }
        }
        public int SecondHoleLength
        {
            get { return secondHoleLength; }
            set { secondHoleLength = value; }
        }
        public string SecondPrizeValue
        {
            get { return secondPrizeValue; }
            set { secondPrizeValue = value; }
        }
        public string SecondPrizeDescription
        {
            get { return secondPrizeDescription; }
            set { secondPrizeDescription = value; }
        }
        public int Hole1HoleNumber
        {
            get { return hole1HoleNumber; }
            set { hole1HoleNumber = value; }
        }
        public int Hole1HoleLenght
        {
            get { return hole1HoleLenght; }
            set { hole1HoleLenght = value; }
        }
        public string Hole1PrizeValue
        {
            get { return hole1PrizeValue; }
            set { hole1PrizeValue = value; }
        }
        public int Hole1AncillaryPrizeId
        {
            get { return hole1AncillaryPrizeId; }
            set { hole1AncillaryPrizeId = value; }
        }
        public int Hole2HoleNumber
        {
            get { return hole2HoleNumber; }
            set { hole2HoleNumber = value; }
        }
        public int Hole2HoleLenght
        {
            get { return hole2HoleLenght; }
            set { hole2HoleLenght = value; }
        }
        public string Hole2PrizeValue
        {
            get { return hole2PrizeValue; }
            set { hole2PrizeValue = value; }
        }
        public int Hole2AncillaryPrizeId
        {
            get { return hole2AncillaryPrizeId; }
            set { hole2AncillaryPrizeId = value; }
        }
        public int Hole3HoleNumber
        {
            get { return hole3HoleNumber; }
            set { hole3HoleNumber = value; }
        }
        public int Hole3HoleLenght
        {
            get { return hole3HoleLenght; }
            set { hole3HoleLenght = value; }
        }
        public string Hole3PrizeValue
        {
            get { return hole3PrizeValue; }
            set { hole3PrizeValue = value; }
        }
        public int Hole3AncillaryPrizeId
        {
            get { return hole3AncillaryPrizeId; }
            set { hole3AncillaryPrizeId = value; }
        }
        public int Hole4HoleNumber
        {
            get { return hole4HoleNumber; }
            set { hole4HoleNumber = value; }
        }
        public int Hole4HoleLenght
        {
            get { return hole4HoleLenght; }
            set { hole4HoleLenght = value; }
        }
        public string Hole4PrizeValue
        {
            get { return hole4PrizeValue; }
            set { hole4PrizeValue = value; }
        }
        public int Hole4AncillaryPrizeId
        {
            get { return hole4AncillaryPrizeId; }
            set { hole4AncillaryPrizeId = value; }
        }
        public int Hole5HoleNumber
        {
            get { return hole5HoleNumber; }
            set { hole5HoleNumber = value; }
        }
        public int Hole5HoleLenght
        {
            get { return hole5HoleLenght; }
            set { hole5HoleLenght = value; }
        }
        public string Hole5PrizeValue
        {
            get { return hole5PrizeValue; }
            set { hole5PrizeValue = value; }
        }
        public int Hole5AncillaryPrizeId
        {
            get { return hole5AncillaryPrizeId; }
            set { hole5AncillaryPrizeId = value; }
        }
        /// <summary>
        /// Sent with DbType.String even though it is a char, so the procedure receives a
        /// one-character string.
        /// </summary>
        public char SignRequired
        {
            get { return signRequired; }
            set { signRequired = value; }
        }
        public int SignPackageVersionId
        {
            get { return signPackageVersionId; }
            set { signPackageVersionId = value; }
        }
        public string LogoPath
        {
            get { return logoPath; }
            set { logoPath = value; }
        }
        public int InvoiceBrokerId
        {
            get { return invoiceBrokerId; }
            set { invoiceBrokerId = value; }
        }
        public int InvoiceAssuredId
        {
            get { return invoiceAssuredId; }
            set { invoiceAssuredId = value; }
        }
        public int InvoiceVenueId
        {
            get { return invoiceVenueId; }
            set { invoiceVenueId = value; }
        }
        public char SignOrdered
        {
            get { return signOrdered; }
            set { signOrdered = value; }
        }
        public DateTime? SignOrderDate
        {
            get { return signOrderDate; }
            set { signOrderDate = value; }
        }
        public DateTime? AHNODate
        {
            get { return aHNODate; }
            set { aHNODate = value; }
        }
        /// <summary>
        /// Runs spPopulateHoleInOne for this object's DeclarationId and returns its first result
        /// set; with a TransactionManager it uses that manager's Database and transaction,
        /// otherwise a new Database from ProgConstants.HoleInOneDbConnection.
        /// </summary>
        public DataTable PopulateHoleInOne(TransactionManager transactionManager)
        {
            try
            {
                DataTable dtHoleInOne;
                // The database must come from the transaction manager when one is given, so that
                // the command executes on the same connection the transaction belongs to.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateHoleInOne");

                database.AddInParameter(dbCommand, "@DeclarationId", DbType.Int32, this.DeclarationId);
                // The open check happens only after the command is built, but before anything
                // executes, so a closed transaction never sends the query.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw (new DataException("Transaction must be open before executing a query."));

                    // Tables[0] assumes the procedure returns at least one result set; if it
                    // returns none, the index throws and the catch below rewraps that error.
                    dtHoleInOne = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    // Without a transaction manager the call stands alone, with no transaction
                    // around it.
                    dtHoleInOne = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dtHoleInOne;
            }
            catch (Exception ex)
            {
                // The catch also captures the DataException thrown for a closed transaction, so
                // callers see every failure as a generic Exception; the original, with its stack
                // trace, is kept as InnerException.
                string message = string.Format("Failed to Populate Claims in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }
        /// <summary>
        /// Sends the current property values to spCreateHoleInOne as input parameters and ignores
        /// any return value or affected-row count. The TransactionManager handling is the same as
        /// in PopulateHoleInOne: use its database and open transaction if given, otherwise a new
        /// database with no transaction.
        /// </summary>
        public void CreateUpdateHoleInOne(TransactionManager transactionManager)
        {
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spCreateHoleInOne");

                // Passed as an Int32 parameter even when null; what the procedure does with a null
                // or existing id is decided inside spCreateHoleInOne, not here.
                database.AddInParameter(dbCommand, "@HoleInOneDetailsId", DbType.Int32, this.HoleInOneDetailsId);
                database.AddInParameter(dbCommand, "@DeclarationId", DbType.Int32, this.DeclarationId);
                database.AddInParameter(dbCommand, "@NoOfPlayers", DbType.Int32, this.NoOfPlayers);
                database.AddInParameter(dbCommand, "@NoOfRound", DbType.Int32, this.NoOfRound);
                database.AddInParameter(dbCommand, "@NoOfAmateurs", DbType.Int32, this.NoOfAmateurs);
                database.AddInParameter(dbCommand, "@NoOfClub", DbType.Int32, this.NoOfClub);
                database.AddInParameter(dbCommand, "@NoOfTour", DbType.Int32, this.NoOfTour);
                // Parameter names here must match the procedure's declared parameter names
                // exactly.
                database.AddInParameter(dbCommand, "@FirstTeeTime", DbType.String, this.FirstTeeTime);

                database.AddInParameter(dbCommand, "@MainHoleNumber", DbType.Int32, this.MainHoleNumber);
                database.AddInParameter(dbCommand, "@MainHoleLength", DbType.Int32, this.MainHoleLength);
                database.AddInParameter(dbCommand, "@MainHolePrizeValue", DbType.String, this.MainHolePrizeValue);
                database.AddInParameter(dbCommand, "@MainHolePrizeDescription", DbType.String, this.MainHolePrizeDescription);

                database.AddInParameter(dbCommand, "@SecondHoleNumber", DbType.Int32, this.SecondHoleNumber);
                database.AddInParameter(dbCommand, "@SecondHoleLength", DbType.Int32, this.SecondHoleLength);
                database.AddInParameter(dbCommand, "@SecondPrizeValue", DbType.String, this.SecondPrizeValue);
                database.AddInParameter(dbCommand, "@SecondPrizeDescription", DbType.String, this.SecondPrizeDescription);

                database.AddInParameter(dbCommand, "@Hole1HoleNumber", DbType.Int32, this.Hole1HoleNumber);
                database.AddInParameter(dbCommand, "@Hole1HoleLenght", DbType.Int32, this.Hole1HoleLenght);
                database.AddInParameter(dbCommand, "@Hole1PrizeValue", DbType.String, this.Hole1PrizeValue);
                database.AddInParameter(dbCommand, "@Hole1AncillaryPrizeId", DbType.Int32, this.Hole1AncillaryPrizeId);

                database.AddInParameter(dbCommand, "@Hole2HoleNumber", DbType.Int32, this.Hole2HoleNumber);
                database.AddInParameter(dbCommand, "@Hole2HoleLenght", DbType.Int32, this.Hole2HoleLenght);
                database.AddInParameter(dbCommand, "@Hole2PrizeValue", DbType.String, this.Hole2PrizeValue);
                database.AddInParameter(dbCommand, "@Hole2AncillaryPrizeId", DbType.Int32, this.Hole2AncillaryPrizeId);

                database.AddInParameter(dbCommand, "@Hole3HoleNumber", DbType.Int32, this.Hole3HoleNumber);
                database.AddInParameter(dbCommand, "@Hole3HoleLenght", DbType.Int32, this.Hole3HoleLenght);
                database.AddInParameter(dbCommand, "@Hole3PrizeValue", DbType.String, this.Hole3PrizeValue);
                database.AddInParameter(dbCommand, "@Hole3AncillaryPrizeId", DbType.Int32, this.Hole3AncillaryPrizeId);

                database.AddInParameter(dbCommand, "@Hole4HoleNumber", DbType.Int32, this.Hole4HoleNumber);
                database.AddInParameter(dbCommand, "@Hole4HoleLenght", DbType.Int32, this.Hole4HoleLenght);
                database.AddInParameter(dbCommand, "@Hole4PrizeValue", DbType.String, this.Hole4PrizeValue);
                database.AddInParameter(dbCommand, "@Hole4AncillaryPrizeId", DbType.Int32, this.Hole4AncillaryPrizeId);

                database.AddInParameter(dbCommand, "@Hole5HoleNumber", DbType.Int32, this.Hole5HoleNumber);
                database.AddInParameter(dbCommand, "@Hole5HoleLenght", DbType.Int32, this.Hole5HoleLenght);
                database.AddInParameter(dbCommand, "@Hole5PrizeValue", DbType.String, this.Hole5PrizeValue);
                database.AddInParameter(dbCommand, "@Hole5AncillaryPrizeId", DbType.Int32, this.Hole5AncillaryPrizeId);

                // Both char flags go out with DbType.String; an unset flag sends '\0' instead of
                // being left out.
                database.AddInParameter(dbCommand, "@SignRequired", DbType.String, this.SignRequired);
                database.AddInParameter(dbCommand, "@SignPackageVersionId", DbType.Int32, this.SignPackageVersionId);
                database.AddInParameter(dbCommand, "@LogoPath", DbType.String, this.LogoPath);
                database.AddInParameter(dbCommand, "@InvoiceBrokerId", DbType.Int32, this.InvoiceBrokerId);
                database.AddInParameter(dbCommand, "@InvoiceAssuredId", DbType.Int32, this.InvoiceAssuredId);
                database.AddInParameter(dbCommand, "@InvoiceVenueId", DbType.Int32, this.InvoiceVenueId);

                database.AddInParameter(dbCommand, "@SignOrdered", DbType.String, this.SignOrdered);
                // Convert.ToString on a null DateTime? yields an empty string, so the
                // @SignOrderDate parameter is added only when SignOrderDate has a value; otherwise
                // it is left out of the call rather than sent as null.
                if (!string.IsNullOrEmpty(Convert.ToString(this.SignOrderDate)))
                    database.AddInParameter(dbCommand, "@SignOrderDate", DbType.DateTime, this.SignOrderDate);
                // Same rule as the sign order date: for example, AHNODate = null adds no @AHNODate
                // parameter, while any set date adds it as DbType.DateTime.
                if (!string.IsNullOrEmpty(Convert.ToString(this.AHNODate)))
                    database.AddInParameter(dbCommand, "@AHNODate", DbType.DateTime, this.AHNODate);

                // The open check must run before ExecuteNonQuery so that a write is never sent
                // outside the caller's transaction by mistake.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                        throw (new DataException("Transaction must be open before executing a query."));

                    // The number of affected rows is discarded, so a call that updates nothing
                    // completes without error.
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);
                }

            }
            catch (Exception ex)
            {
                // Every failure, including the closed-transaction DataException, surfaces as a
                // plain Exception whose message adds the original message; callers that need the
                // specific type must look at InnerException.
                string message = string.Format("Failed to Save Aggregation details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }
    }

}
