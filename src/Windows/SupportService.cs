/*
 * Holds one support-services record for a declaration and moves it to and from the database
 * through two stored procedures. Callers set the properties first, since both methods read them.
 * PopulateSupportServices sends only DeclarationId and returns the first result set as a
 * DataTable. CreateUpdateSupportServices sends the properties as parameters to
 * spCreateSupportServices. Both take an optional TransactionManager: when given, its Database and
 * open transaction are used; when null, a Database is built from the configured connection name
 * and the call runs without a transaction.
 */
using System;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlTypes;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects.Windows
{
    /// <summary>
    /// Plain mutable holder with no constructor or validation. Unassigned ints are 0, chars are
    /// '\0', strings and nullable dates are null, and those defaults are what
    /// CreateUpdateSupportServices sends for any property left unset.
    /// </summary>
    public class SupportService
    {
        #region Fields
        private Nullable<int> supportServicesId;
        private int declarationId;
        /// <summary>
        /// Stored as a char, not a bool, and sent with DbType.String; a record that never had it
        /// assigned sends the default '\0' character.
        /// </summary>
        private char envelopeRequired;
        private string envelopeDeliveryAdderss;
        private Nullable<DateTime> envelopeSendByDate;
        private Boolean envelopeSent;
        private Nullable<DateTime> envelopeSentDate;
        private Boolean equipmentRequired;
        private int equipmentType;
        private string equipmentDeliveryAddress;
        private Nullable<DateTime> equipmentSendByDate;
        private Boolean equipmentSent;
        private Nullable<DateTime> equipmentSentDate;
        private Nullable<DateTime> equipmentCollectionDate;
        private Boolean witnessRequired;
        private int witnessType;
        private int witnessDuty;
        private string witnessDetails;
        private Boolean witnessBooked;
        private Nullable<DateTime> callTime;
        /// <summary>
        /// Billing ids come in four groups (general, equipment, witness, sign), each split into
        /// broker, assured and venue ids, and each id goes out as its own Int32 parameter.
        /// </summary>
        private int invoiceBrokerId;
        private int invoiceAssuredId;
        private int invoiceVenueId;
        private int equipmentInvoiceBrokerId;
        private int equipmentInvoiceAssuredId;
        private int equipmentInvoiceVenueId;
        private int witnessInvoiceBrokerId;
        private int witnessInvoiceAssuredId;
        private int witnessInvoiceVenueId;
        /// <summary>
        /// Same char-as-string handling as envelopeRequired; signOrdered below works the same way.
        /// </summary>
        private char signRequired;
        private int signPackageVersionId;
        private string logoPath;
        private int signInvoiceBrokerId;
        private int signInvoiceAssuredId;
        private int signInvoiceVenueId;
        private char signOrdered;
        private Nullable<DateTime> signOrderDate;
        /// <summary>
        /// One of only two values the save method may leave off the command; it is omitted when
        /// null.
        /// </summary>
        private Nullable<DateTime> ahnoDate;
        private string sponsorName;
        /// <summary>
        /// These six contact and witness ids are wrapped in presence checks during save. Because
        /// they are ints, those checks pass for every value, 0 included.
        /// </summary>
        private int contactBrokerId;
        private int contactAssuredId;
        private int contactVenueId;
        private int witnessBrokerId;
        private int witnessAssuredId;
        private int witnessVenueId;
        #endregion

        #region Properties
        public Nullable<Int32> SupportServicesId
        {
            get { return this.supportServicesId; }
            set { this.supportServicesId = value; }
        }
        public int DeclarationId
        {
            get { return this.declarationId; }
            set { this.declarationId = value; }
        }
        public char EnvelopeRequired
        {
            get { return this.envelopeRequired; }
            set { this.envelopeRequired = value; }
        }
        public string EnvelopeDeliveryAdderss
        {
            get { return this.envelopeDeliveryAdderss; }
            set { this.envelopeDeliveryAdderss = value; }
        }
        public Nullable<DateTime> EnvelopeSendByDate
        {
            get { return this.envelopeSendByDate; }
            set { this.envelopeSendByDate = value; }
        }
        public Boolean EnvelopeSent
        {
            get { return this.envelopeSent; }
            set { this.envelopeSent = value; }
        }
        public Nullable<DateTime> EnvelopeSentDate
        {
            get { return this.envelopeSentDate; }
            set { this.envelopeSentDate = value; }
        }
        public Boolean EquipmentRequired
        {
            get { return this.equipmentRequired; }
            set { this.equipmentRequired = value; }
        }
        public int EquipmentType
        {
            get { return this.equipmentType; }
            set { this.equipmentType = value; }
        }
        public string EquipmentDeliveryAddress
        {
            get { return this.equipmentDeliveryAddress; }
            set { this.equipmentDeliveryAddress = value; }
        }
        public Nullable<DateTime> EquipmentSendByDate
        {
            get { return this.equipmentSendByDate; }
            set { this.equipmentSendByDate = value; }
        }
        public Boolean EquipmentSent
        {
            get { return this.equipmentSent; }
            set { this.equipmentSent = value; }
        }
        public Nullable<DateTime> EquipmentSentDate
        {
            get { return this.equipmentSentDate; }
            set { this.equipmentSentDate = value; }
        }
        public Nullable<DateTime> EquipmentCollectionDate
        {
            get { return this.equipmentCollectionDate; }
            set { this.equipmentCollectionDate = value; }
        }
        public Boolean WitnessRequired
        {
            get { return this.witnessRequired; }
            set { this.witnessRequired = value; }
        }
        public int WitnessType
        {
            get { return this.witnessType; }
            set { this.witnessType = value; }
        }
        public int WitnessDuty
        {
            get { return this.witnessDuty; }
            set { this.witnessDuty = value; }
        }
        public string  WitnessDetails
        {
            get { return this.witnessDetails; }
            set { this.witnessDetails = value; }
        }
        public Boolean WitnessBooked
        {
            get { return this.witnessBooked; }
            set { this.witnessBooked = value; }
        }
        public Nullable<DateTime> CallTime
        {
            get { return this.callTime; }
            set { this.callTime = value; }
        }
        public int InvoiceBrokerId
        {
            get { return this.invoiceBrokerId; }
            set { this.invoiceBrokerId = value; }
        }
        public int InvoiceAssuredId
        {
            get { return this.invoiceAssuredId; }
            set { this.invoiceAssuredId = value; }
        }
        public int InvoiceVenueId
        {
            get { return this.invoiceVenueId; }
            set { this.invoiceVenueId = value; }
        }
        public int EquipmentInvoiceBrokerId
        {
            get { return this.equipmentInvoiceBrokerId; }
            set { this.equipmentInvoiceBrokerId = value; }
        }
        public int EquipmentInvoiceAssuredId
        {
            get { return this.equipmentInvoiceAssuredId; }
            set { this.equipmentInvoiceAssuredId = value; }
        }
        public int EquipmentInvoiceVenueId
        {
            get { return this.equipmentInvoiceVenueId; }
            set { this.equipmentInvoiceVenueId = value; }
        }
        public int WitnessInvoiceBrokerId
        {
            get { return this.witnessInvoiceBrokerId; }
            set { this.witnessInvoiceBrokerId = value; }
        }
        public int WitnessInvoiceAssuredId
        {
            get { return this.witnessInvoiceAssuredId; }
            set { this.witnessInvoiceAssuredId = value; }
        }
        public int WitnessInvoiceVenueId
        {
            get { return this.witnessInvoiceVenueId; }
            set { this.witnessInvoiceVenueId = value; }
        }
        public char SignRequired
        {
            get { return this.signRequired; }
            set { this.signRequired = value; }
        }
        public int SignPackageVersionId
        {
            get { return this.signPackageVersionId; }
            set { this.signPackageVersionId = value; }
        }
        public string LogoPath
        {
            get { return this.logoPath; }
            set { this.logoPath = value; }
        }
        public int SignInvoiceBrokerId
        {
            get { return this.signInvoiceBrokerId; }
            set { this.signInvoiceBrokerId = value; }
        }
        public int SignInvoiceAssuredId
        {
            get { return this.signInvoiceAssuredId; }
            set { this.signInvoiceAssuredId = value; }
        }
        public int SignInvoiceVenueId
        {
            get { return this.signInvoiceVenueId; }
            set { this.signInvoiceVenueId = value; }
        }
        public char SignOrdered
        {
            get { return this.signOrdered; }
            set { this.signOrdered = value; }
        }
        public Nullable<DateTime> SignOrderDate
        {
            get { return this.signOrderDate; }
            set { this.signOrderDate = value; }
        }
        public Nullable<DateTime> AHNODate
        {
            get { return this.ahnoDate; }
            set { this.ahnoDate = value; }
        }
        public string SponsorName
        {
            get { return this.sponsorName; }
            set { this.sponsorName = value; }
        }
        public int ContactBrokerId
        {
            get { return this.contactBrokerId; }
            set { this.contactBrokerId = value; }
        }
        public int ContactAssuredId
        {
            get { return this.contactAssuredId; }
            set { this.contactAssuredId = value; }
        }
        public int ContactVenueId
        {
            get { return this.contactVenueId; }
            set { this.contactVenueId = value; }
        }
        public int WitnessBrokerId
        {
            get { return this.witnessBrokerId; }
            set { this.witnessBrokerId = value; }
        }
        public int WitnessAssuredId
        {
            get { return this.witnessAssuredId; }
            set { this.witnessAssuredId = value; }
        }
        public int WitnessVenueId
        {
            get { return this.witnessVenueId; }
            set { this.witnessVenueId = value; }
        }
        #endregion

        /// <summary>
        /// Reads the support-services rows for the current DeclarationId, so that property must be
        /// set before the call. It returns only the first table of the result set. Every failure,
        /// including a closed transaction, comes back wrapped in a new Exception.
        /// </summary>
        public DataTable PopulateSupportServices(TransactionManager transactionManager)
        {
            try
            {
                DataTable dataTable;
                // A supplied TransactionManager decides which Database is used, so the query sees
                // that transaction's uncommitted work. With null, a fresh Database is created from
                // the connection name held in ProgConstants.
                Database db = (transactionManager != null) ? transactionManager.Database :
                    DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = db.GetStoredProcCommand("spPopulateSupportServices");
                
                // DeclarationId is the only input, so the other properties have no effect on what
                // this returns.
                db.AddInParameter(dbCommand, "@DeclarationId", DbType.Int32, DeclarationId);

                if (transactionManager != null)
                {
                    // A transaction manager that is not open is refused before anything executes.
                    // The DataException is thrown inside the try block, so the caller receives it
                    // as the InnerException of the wrapping Exception.
                    if (!transactionManager.IsOpen)
                    { throw new DataException("Transaction must be open before executing a query."); }

                    // Tables[0] takes the first result set only. If the procedure returns no
                    // result set at all, the indexer throws and the catch below wraps that error
                    // too.
                    dataTable = db.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dataTable = db.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dataTable;
            }
            catch (Exception ex)
            {
                // The original message is copied into the new text and the original exception is
                // kept as InnerException. Callers therefore see a plain Exception whatever the
                // underlying error type was.
                string msg = string.Format("Failed to Populate Claims in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }

        /// <summary>
        /// Sends the properties to spCreateSupportServices as named input parameters and runs it as
        /// a non-query. No output parameter is added and no property is changed afterwards, so
        /// SupportServicesId is not updated by this call even if the procedure creates a row.
        /// </summary>
        public void CreateUpdateSupportServices(TransactionManager transactionManager)
        {
            try
            {
                // Same Database choice as PopulateSupportServices: the transaction's Database when
                // one is supplied, otherwise a new one from the configured connection name.
                Database db = (transactionManager != null) ? transactionManager.Database :
                    DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);

                DbCommand dbCommand = db.GetStoredProcCommand("spCreateSupportServices");


                // The nullable id is passed as it is; a null value is handed to AddInParameter
                // without conversion.
                db.AddInParameter(dbCommand, "@SupportServicesId", DbType.Int32, SupportServicesId);
                db.AddInParameter(dbCommand, "@DeclarationId", DbType.Int32, DeclarationId);
                // A char value goes out with DbType.String, so 'Y' is sent as the one-character
                // string "Y" and an unset field is sent as "\0".
                db.AddInParameter(dbCommand, "@EnvelopeRequired", DbType.String, EnvelopeRequired);
                db.AddInParameter(dbCommand, "@EnvelopeDeliveryAdderss", DbType.String, EnvelopeDeliveryAdderss);
                // Nullable dates here are passed unconditionally, unlike SignOrderDate and
                // AHNODate further down, which are left off entirely when null.
                db.AddInParameter(dbCommand, "@EnvelopeSendByDate", DbType.DateTime, EnvelopeSendByDate);
                db.AddInParameter(dbCommand, "@EnvelopeSent", DbType.Boolean, EnvelopeSent);
                db.AddInParameter(dbCommand, "@EnvelopeSentDate", DbType.DateTime, EnvelopeSentDate);
                db.AddInParameter(dbCommand, "@EquipmentRequired", DbType.Boolean, EquipmentRequired);
                // EquipmentType, WitnessType and WitnessDuty are plain ints, so an unset value
                // goes out as 0, not null.
                db.AddInParameter(dbCommand, "@EquipmentType", DbType.Int32, this.EquipmentType);
                db.AddInParameter(dbCommand, "@EquipmentDeliveryAddress", DbType.String, EquipmentDeliveryAddress);
                db.AddInParameter(dbCommand, "@EquipmentSendByDate", DbType.DateTime, EquipmentSendByDate);
                db.AddInParameter(dbCommand, "@EquipmentSent", DbType.Boolean, EquipmentSent);
                db.AddInParameter(dbCommand, "@EquipmentSentDate", DbType.DateTime, EquipmentSentDate);
                db.AddInParameter(dbCommand, "@EquipmentCollectionDate", DbType.DateTime, EquipmentCollectionDate);
                db.AddInParameter(dbCommand, "@WitnessRequired", DbType.Boolean, WitnessRequired);
                db.AddInParameter(dbCommand, "@WitnessType", DbType.Int32, this.WitnessType);
                db.AddInParameter(dbCommand, "@WitnessDuty", DbType.Int32, this.WitnessDuty);
                db.AddInParameter(dbCommand, "@WitnessDetails", DbType.String, WitnessDetails);
                db.AddInParameter(dbCommand, "@WitnessBooked", DbType.Boolean, WitnessBooked);
                db.AddInParameter(dbCommand, "@CallTime", DbType.DateTime, CallTime);
                db.AddInParameter(dbCommand, "@InvoiceBrokerId", DbType.Int32, InvoiceBrokerId);
                db.AddInParameter(dbCommand, "@InvoiceAssuredId", DbType.Int32, InvoiceAssuredId);
                db.AddInParameter(dbCommand, "@InvoiceVenueId", DbType.Int32, InvoiceVenueId);
                db.AddInParameter(dbCommand, "@EquipmentInvoiceBrokerId", DbType.Int32, EquipmentInvoiceBrokerId);
                db.AddInParameter(dbCommand, "@EquipmentInvoiceAssuredId", DbType.Int32, EquipmentInvoiceAssuredId);
                db.AddInParameter(dbCommand, "@EquipmentInvoiceVenueId", DbType.Int32, EquipmentInvoiceVenueId);
                db.AddInParameter(dbCommand, "@WitnessInvoiceBrokerId", DbType.Int32, WitnessInvoiceBrokerId);
                db.AddInParameter(dbCommand, "@WitnessInvoiceAssuredId", DbType.Int32, WitnessInvoiceAssuredId);
                db.AddInParameter(dbCommand, "@WitnessInvoiceVenueId", DbType.Int32, WitnessInvoiceVenueId);
                db.AddInParameter(dbCommand, "@SignRequired", DbType.String, SignRequired);
                db.AddInParameter(dbCommand, "@SignPackageVersionId", DbType.Int32, SignPackageVersionId);
                db.AddInParameter(dbCommand, "@LogoPath", DbType.String, LogoPath);
                // The parameter names drop the word Invoice; keep these names in step with the
                // stored procedure, not with the property names.
                db.AddInParameter(dbCommand, "@SignBrokerId", DbType.Int32, SignInvoiceBrokerId);
                db.AddInParameter(dbCommand, "@SignAssuredId", DbType.Int32, SignInvoiceAssuredId);
                db.AddInParameter(dbCommand, "@SignVenueId", DbType.Int32, SignInvoiceVenueId);
                db.AddInParameter(dbCommand, "@SignOrdered", DbType.String, SignOrdered);

                // Convert.ToString on a null Nullable<DateTime> yields an empty string, so a null
                // SignOrderDate is left off the command entirely. Any date with a value produces a
                // non-empty string, so the parameter is added.
                if (!string.IsNullOrEmpty(Convert.ToString(SignOrderDate)))
                {
                    db.AddInParameter(dbCommand, "@SignOrderDate", DbType.DateTime, SignOrderDate);
                }
                
                // Same presence test as SignOrderDate: the @AHNODate parameter exists only when
                // AHNODate has a value.
                if (!string.IsNullOrEmpty(Convert.ToString(AHNODate)))
                {
                    db.AddInParameter(dbCommand, "@AHNODate", DbType.DateTime , AHNODate);
                }

                // Convert.ToString of an int always yields digits, for example 0 becomes "0", so
                // this test is true for every ContactBrokerId and the parameter is always added.
                if (!string.IsNullOrEmpty(Convert.ToString(ContactBrokerId)))
                {
                    db.AddInParameter(dbCommand, "@ContactBrokerId", DbType.Int32, ContactBrokerId);
                }
                if (!string.IsNullOrEmpty(Convert.ToString(ContactAssuredId)))
                {
                    db.AddInParameter(dbCommand, "@ContactAssuredId", DbType.Int32, ContactAssuredId);
                }
                if (!string.IsNullOrEmpty(Convert.ToString(ContactVenueId)))
                {
                    db.AddInParameter(dbCommand, "@ContactVenueId", DbType.Int32, ContactVenueId);
                }

                // The witness party ids use the same int presence test, so all three are always
                // sent.
                if (!string.IsNullOrEmpty(Convert.ToString(WitnessBrokerId)))
                {
                    db.AddInParameter(dbCommand, "@WitnessBrokerId", DbType.Int32, WitnessBrokerId);
                }
                if (!string.IsNullOrEmpty(Convert.ToString(WitnessAssuredId)))
                {
                    db.AddInParameter(dbCommand, "@WitnessAssuredId", DbType.Int32, WitnessAssuredId);
                }
                if (!string.IsNullOrEmpty(Convert.ToString(WitnessVenueId)))
                {
                    db.AddInParameter(dbCommand, "@WitnessVenueId", DbType.Int32, WitnessVenueId);
                }

                // SponsorName is added with no check, so a null or empty name is passed as is.
                db.AddInParameter(dbCommand, "@SponsorName", DbType.String, SponsorName);
                
                
                // The transaction path requires an open TransactionManager and runs the command
                // inside its transaction. Committing or rolling back is left to whoever owns that
                // manager.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    { throw new DataException("Transaction must be open before executing a query."); }
                    // The affected-row count returned by ExecuteNonQuery is discarded, so a
                    // procedure that changes no rows still completes without error here.
                    db.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                }
                else
                {
                    // Without a transaction manager, the command runs on its own through the
                    // Database created above.
                    db.ExecuteNonQuery(dbCommand);

                }
            }
            catch (Exception ex)
            {
                // Any failure, including the closed-transaction check, is rethrown as a plain
                // Exception. The original is kept as InnerException and its message is appended
                // after "Reason:".
                string msg = string.Format("Failed to Save Aggregation details in the database.\nReason: {0}", ex.Message);
                throw new Exception(msg, ex);
            }
        }
    }
}
