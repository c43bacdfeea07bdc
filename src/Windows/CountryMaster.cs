/*
 * Reads and writes country, venue, invoice-company, currency and scheme or rating mapping records
 * through named stored procedures and one inline UPDATE. Results come back as raw DataSets,
 * DataTables, a DataRow or integer status codes. A caller fills the relevant properties on an
 * instance and then calls a method, which copies those properties into command parameters. Every
 * method accepts an optional TransactionManager: when one is given, its Database and open
 * transaction are used; otherwise a Database is created from the configured connection name and
 * the command runs on its own. Most save and delete methods read an integer @Result output
 * parameter and return -1 when the procedure leaves it empty.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects.Windows
{
    /// <summary>
    /// Instances act as a mutable parameter holder. No method resets a field, so a value left over
    /// from one call is still sent by the next method that reads it. Several fields are shared
    /// across methods: isActive by the country, venue and invoice saves; countryId as the key for
    /// country calls and as the owner for venue and invoice saves; xmlString by four bulk saves;
    /// and policyId by the scheme and rating calls.
    /// </summary>
    public class CountryMaster
    {
        int? _countryId;
        string _countryName;
        string _countrycode;
        string _currency;
        /// <summary>
        /// exchangeRate and taxRate are held and sent as strings (DbType.String), so no numeric
        /// parsing or range check happens anywhere in this class.
        /// </summary>
        string _exchangeRate;
        string _taxRate;
        bool _isInsuredCountry;
        bool _isEventLocationCountry;
        bool _isActive;
        /// <summary>
        /// Holds an XML payload for the bulk saves. Four different procedures read this one field,
        /// so it has to hold the payload for the intended call right before that call is made.
        /// </summary>
        string _xmlString;
        int? _currencyid;
        /// <summary>
        /// Key for SaveVenueDetails, DeleteVenue and GetVenueDetailsById; nullable like the country
        /// id.
        /// </summary>
        int? _venueId;
        string _venueName;
        string _venueAddress1;
        string _venueAddress2;
        string _venueAddress3;
        string _venueCity;
        string _venueCounty;
        string _venuePostCode;
        string _venueCountry;
        string _venueContact;
        /// <summary>
        /// A plain int, so it is 0 until assigned, and SaveVenueCodeDetails, SaveVenueDetails and
        /// DeleteVenueByCode then send 0.
        /// </summary>
        int _venueCode;

        /// <summary>
        /// Key for SaveInvoiceCompanyDetails and DeleteInvoice.
        /// </summary>
        int? _invoiceId;
        /// <summary>
        /// Non-nullable, so SaveInvoiceCompanyDetails sends 0 for it when it was never assigned.
        /// </summary>
        int _invoiceSuperOfficeNumber;
        string _invoiceName;
        string _invoiceAddress1;
        string _invoiceAddress2;
        string _invoiceAddress3;
        string _invoiceCity;
        string _invoiceCounty;
        string _invoicePostCode;

        int _policyId;
		/// <summary>
		/// Each property in this class is a plain pass-through to its backing field with no
		/// validation, so whatever a caller sets reaches the stored procedure parameters unchanged.
		/// </summary>
		public int? countryId
        {
            get
            {
                return _countryId;
            }
            set
            {
                _countryId = value;
            }
        }

        public string countryName
        {
            get
            {
                return _countryName;
            }
            set
            {
                _countryName = value;
            }
        }

        public string countrycode
        {
            get
            {
                return _countrycode;
            }
            set
            {
                _countrycode = value;
            }
        }

        public string currency
        {
            get
            {
                return _currency;
            }
            set
            {
                _currency = value;
            }
        }

        public string exchangeRate
        {
            get
            {
                return _exchangeRate;
            }
            set
            {
                _exchangeRate = value;
            }
        }

        public string taxRate
        {
            get
            {
                return _taxRate;
            }
            set
            {
                _taxRate = value;
            }
        }

        public bool isInsuredCountry
        {
            get
            {
                return _isInsuredCountry;
            }
            set
            {
                _isInsuredCountry = value;
            }
        }

        public bool isEventLocationCountry
        {
            get
            {
                return _isEventLocationCountry;
            }
            set
            {
                _isEventLocationCountry = value;
            }
        }

        public bool isActive
        {
            get
            {
                return _isActive;
            }
            set
            {
                _isActive = value;
            }
        }

        /// <summary>
        /// No XML parsing or validation happens on set or get; the text goes to the database
        /// exactly as assigned.
        /// </summary>
        public string xmlString
        {
            get
            {
                return _xmlString;
            }
            set
            {
                _xmlString = value;
            }
        }

        public int? currencyid
        {
            get
            {
                return _currencyid;
            }
            set
            {
                _currencyid = value;
            }
        }

        public int? venueId
        {
            get
            {
                return _venueId;
            }
            set
            {
                _venueId = value;
            }
        }

        public string venueName
        {
            get
            {
                return _venueName;
            }
            set
            {
                _venueName = value;
            }
        }

        public string venueAddress1
        {
            get
            {
                return _venueAddress1;
            }
            set
            {
                _venueAddress1 = value;
            }
        }

        public string venueAddress2
        {
            get
            {
                return _venueAddress2;
            }
            set
            {
                _venueAddress2 = value;
            }
        }

        public string venueAddress3
        {
            get
            {
                return _venueAddress3;
            }
            set
            {
                _venueAddress3 = value;
            }
        }

        public string venueCity
        {
            get
            {
                return _venueCity;
            }
            set
            {
                _venueCity = value;
            }
        }

        public string venueCounty
        {
            get
            {
                return _venueCounty;
            }
            set
            {
                _venueCounty = value;
            }
        }

        public string venuePostCode
        {
            get
            {
                return _venuePostCode;
            }
            set
            {
                _venuePostCode = value;
            }
        }

        public string venueCountry
        {
            get
            {
                return _venueCountry;
            }
            set
            {
                _venueCountry = value;
            }
        }

        public string venueContact
        {
            get
            {
                return _venueContact;
            }
            set
            {
                _venueContact = value;
            }
        }

        public int venueCode
        {
            get
            {
                return _venueCode;
            }
            set
            {
                _venueCode = value;
            }
        }

        public int? invoiceId
        {
            get
            {
                return _invoiceId;
            }
            set
            {
                _invoiceId = value;
            }
        }

        public int invoiceSuperOfficeNumber
        {
            get
            {
                return _invoiceSuperOfficeNumber;
            }
            set
            {
                _invoiceSuperOfficeNumber = value;
            }
        }

        public string invoiceName
        {
            get
            {
                return _invoiceName;
            }
            set
            {
                _invoiceName = value;
            }
        }

        public string invoiceAddress1
        {
            get
            {
                return _invoiceAddress1;
            }
            set
            {
                _invoiceAddress1 = value;
            }
        }

        public string invoiceAddress2
        {
            get
            {
                return _invoiceAddress2;
            }
            set
            {
                _invoiceAddress2 = value;
            }
        }

        public string invoiceAddress3
        {
            get
            {
                return _invoiceAddress3;
            }
            set
            {
                _invoiceAddress3 = value;
            }
        }

        public string invoiceCity
        {
            get
            {
                return _invoiceCity;
            }
            set
            {
                _invoiceCity = value;
            }
        }

        public string invoiceCounty
        {
            get
            {
                return _invoiceCounty;
            }
            set
            {
                _invoiceCounty = value;
            }
        }

        public string invoicePostCode
        {
            get
            {
                return _invoicePostCode;
            }
            set
            {
                _invoicePostCode = value;
            }
        }

        public int policyId
        {
            get
            {
                return _policyId;
            }
            set
            {
                _policyId = value;
            }
        }
		
		 /// <summary>
        /// To get all the Country Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>DataSet</returns>
        public DataSet PopulateCountryList(TransactionManager transactionManager)
        {
            // Runs spPopulateCountryDetails with no parameters and returns the whole DataSet,
            // including every result table the procedure produces. No instance field affects the
            // result.
            try
            {
                DataSet dataSet;
                // Takes the Database from the transaction manager when one is passed, so the
                // command and the transaction belong to the same Database object. Without a
                // manager, a Database is created from the ProgConstants connection name on each
                // call.
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateCountryDetails");

                // A supplied manager must already be open. A closed one raises a DataException
                // before the procedure runs, and the catch below rethrows it.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // Passing TransactionObject enlists the command in the caller's transaction,
                    // so its work is committed or rolled back by whoever owns that transaction.
                    dataSet = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    // With no transaction, the library manages the connection for this single
                    // call.
                    dataSet = database.ExecuteDataSet(dbCommand);
                }
                return dataSet;
            }
            catch (Exception ex)
            {
                // Rethrows the same exception object, so callers see the original exception type
                // and message, including the DataException for a closed transaction.
                throw ex;
            }
        }

        public DataSet PopulateCountryList(TransactionManager transactionManager, int CountryID)
        {
            try
            {
                DataSet dataSet;
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateCountryDetails");
                // Zero is the only value treated as "no filter"; negative values are still sent as
                // a parameter.
                if (CountryID != 0)
                {
                    database.AddInParameter(dbCommand, "@CountryID", DbType.Int32, CountryID);
                }
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    dataSet = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    dataSet = database.ExecuteDataSet(dbCommand);
                }
                return dataSet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
		/// To get all the Venue Details.
		/// </summary>
		/// <param name="transactionManager"></param>
		/// <returns>DataSet</returns>
		public DataSet PopulateVenueList(TransactionManager transactionManager)
		{
			// Runs spPopulateVenueDetails with no parameters and returns the whole DataSet; no
			// instance field is read.
			try
			{
				DataSet dataSet;
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulateVenueDetails");

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					// Same transaction rules as the country list: the manager must be open, and
					// the command joins its transaction.
					dataSet = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
				}
				else
				{
					dataSet = database.ExecuteDataSet(dbCommand);
				}
				return dataSet;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// To get all the Invoice Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>DataSet</returns>
        public DataSet PopulateInvoiceCompanyList(TransactionManager transactionManager)
        {
            // Same shape as PopulateVenueList but calls spPopulateInvoiceCompanyDetails; it reads
            // no instance fields and returns every result table.
            try
            {
                DataSet dataSet;
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateInvoiceCompanyDetails");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    dataSet = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    dataSet = database.ExecuteDataSet(dbCommand);
                }
                return dataSet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To Save All COuntry Master Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>integer</returns>
        public int SaveCountryDetails(TransactionManager transactionManager)
        {
            // Starts at -1 so that a run in which the procedure leaves @Result null or DBNull
            // reports -1 rather than 0.
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // Sends the full country record in one call; whether it inserts or updates is
                // decided by the procedure, since the C# side does not branch on countryId.
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveCountryDetails");

                // Eleven input parameters and one output parameter are built from the current
                // property values. Properties the caller never set go out with their field
                // defaults: null for the nullable ints and the strings, false for the three flags.
                database.AddInParameter(dbCommand, "@CountryId", DbType.Int32, this.countryId);
                database.AddInParameter(dbCommand, "@CountryName", DbType.String, this.countryName);
                database.AddInParameter(dbCommand, "@CountryCode", DbType.String, this.countrycode);
                database.AddInParameter(dbCommand, "@Currency", DbType.String, this.currency);
                database.AddInParameter(dbCommand, "@ExchangeRate", DbType.String, this.exchangeRate);
                database.AddInParameter(dbCommand, "@TaxRate", DbType.String, this.taxRate);
                database.AddInParameter(dbCommand, "@IsInsuredCountry", DbType.Boolean, this.isInsuredCountry);
                database.AddInParameter(dbCommand, "@IsEventLocationCountry", DbType.Boolean, this.isEventLocationCountry);
                database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, this.isActive);
                // From this method, @CreatedBy is always sent with a null value.
                database.AddInParameter(dbCommand, "@CreatedBy", DbType.Int32, null);
                // Size 4 matches the four-byte Int32. The procedure writes its status here, and
                // the value is only readable after execution returns.
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);
                database.AddInParameter(dbCommand, "@CurrencyID", DbType.Int32, this.currencyid);

                // The two branches differ only in whether the transaction is passed; the @Result
                // read that follows is the same in each.
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // The null and DBNull checks keep -1 when the procedure did not assign
                    // @Result. The (int) cast unboxes, so a value of any type other than Int32
                    // raises InvalidCastException, which the catch then wraps.
                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Wraps every failure, including the closed-transaction DataException, in a plain
                // Exception whose message has the original message appended. The original
                // exception stays available as InnerException.
                string message = string.Format("Failed to Save Country Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// To Save All Venue Code Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>integer</returns>
        public int SaveVenueCodeDetails(TransactionManager transactionManager)
        {
            // Sends only venueCode to spCreateVenueCodeDetails and returns its @Result, or -1 when
            // none is written; no other field is read.
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spCreateVenueCodeDetails");

                database.AddInParameter(dbCommand, "@VenueCode", DbType.Int32, this.venueCode);
                // The output status is read after execution in both branches, the same way as in
                // SaveCountryDetails.
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Uses the same message text as SaveCountryDetails, so the wrapped message does
                // not name this procedure; the original error is kept as InnerException.
                string message = string.Format("Failed to Save Country Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
		/// To Save All Venue Details.
		/// </summary>
		/// <param name="transactionManager"></param>
		/// <returns>integer</returns>
		public int SaveVenueDetails(TransactionManager transactionManager)
		{
			// The venue row is sent with countryId as its @CountryId, so the caller sets both the
			// venue fields and the owning country on the same instance before calling. Returns the
			// procedure's @Result, or -1 when it leaves the value empty.
			int result = -1;
			try
			{
				Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spCreateVenueDetails");

				// venueId may be null or set; both go through the same call, so whether a row is
				// created or changed is decided by spCreateVenueDetails.
				database.AddInParameter(dbCommand, "@VenueId", DbType.Int32, this.venueId);
				database.AddInParameter(dbCommand, "@CountryId", DbType.Int32, this.countryId);
				database.AddInParameter(dbCommand, "@VenueName", DbType.String, this.venueName);
				database.AddInParameter(dbCommand, "@Address1", DbType.String, this.venueAddress1);
				database.AddInParameter(dbCommand, "@Address2", DbType.String, this.venueAddress2);
				database.AddInParameter(dbCommand, "@Address3", DbType.String, this.venueAddress3);
                database.AddInParameter(dbCommand, "@City", DbType.String, this.venueCity);
				database.AddInParameter(dbCommand, "@County", DbType.String, this.venueCounty);
				database.AddInParameter(dbCommand, "@PostCode", DbType.String, this.venuePostCode);
				database.AddInParameter(dbCommand, "@VenueContact", DbType.String, this.venueContact);
                // The same isActive flag is sent by SaveCountryDetails and
                // SaveInvoiceCompanyDetails, so reusing one instance for several saves carries the
                // flag from one to the next.
                database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, this.isActive);
                // venueCode is sent here as well as by SaveVenueCodeDetails, so a venue save and a
                // venue-code save read the same field.
                database.AddInParameter(dbCommand, "@VenueCode", DbType.Int32, this.venueCode);
				database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // Output read after execution; -1 remains when the procedure leaves @Result as
                    // DBNull.
                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
				}
				else
				{
					database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
				}
				return result;
			}
			catch (Exception ex)
			{
				string message = string.Format("Failed to Save Country Details in the database.\nReason: {0}", ex.Message);
				throw new Exception(message, ex);
			}
		}

        /// <summary>
        /// To Save All Invoice Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>integer</returns>
        public int SaveInvoiceCompanyDetails(TransactionManager transactionManager)
        {
            // Works like SaveVenueDetails for invoice companies: invoiceId identifies the record,
            // countryId links it to a country, and the invoice name, address fields and isActive
            // are sent. Returns @Result, or -1 when the procedure leaves it empty.
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spCreateInvoiceCompanyDetails");

                // A null invoiceId and a set one go through the same call; the C# side does not
                // choose between insert and update.
                database.AddInParameter(dbCommand, "@InvoiceId", DbType.Int32, this.invoiceId);
                database.AddInParameter(dbCommand, "@CountryId", DbType.Int32, this.countryId);
                database.AddInParameter(dbCommand, "@SuperOfficeNumber", DbType.Int32, this.invoiceSuperOfficeNumber);
                database.AddInParameter(dbCommand, "@Name", DbType.String, this.invoiceName);
                database.AddInParameter(dbCommand, "@Address1", DbType.String, this.invoiceAddress1);
                database.AddInParameter(dbCommand, "@Address2", DbType.String, this.invoiceAddress2);
                database.AddInParameter(dbCommand, "@Address3", DbType.String, this.invoiceAddress3);
                database.AddInParameter(dbCommand, "@City", DbType.String, this.invoiceCity);
                database.AddInParameter(dbCommand, "@County", DbType.String, this.invoiceCounty);
                database.AddInParameter(dbCommand, "@PostCode", DbType.String, this.invoicePostCode);
                database.AddInParameter(dbCommand, "@IsActive", DbType.Boolean, this.isActive);
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // The status is read only after ExecuteNonQuery returns, because output values
                    // are filled in when execution completes.
                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                string message = string.Format("Failed to Save Country Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// To get all the Insured Country Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>DataSet</returns>
        public DataSet PopulateInsuredCountryDetails(TransactionManager transactionManager)
        {
            // Runs spPopulateInsuredCountry with no parameters and returns the whole DataSet; no
            // instance field is read.
            try
            {
                DataSet dataSet;
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateInsuredCountry");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // A supplied manager must be open, as in the other populate methods; the
                    // DataException is rethrown unchanged.
                    dataSet = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    dataSet = database.ExecuteDataSet(dbCommand);
                }
                return dataSet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get all the Event Location Country Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>DataSet</returns>
        public DataSet PopulateEventLocationCountryDetails(TransactionManager transactionManager)
        {
            // Runs spPopulateEventLocationCountry with no parameters and returns the whole
            // DataSet; no instance field is read.
            try
            {
                DataSet dataSet;
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateEventLocationCountry");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    dataSet = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    dataSet = database.ExecuteDataSet(dbCommand);
                }
                return dataSet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// To Save the Insured Country List.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public int SaveInsuredCountryDetails(TransactionManager transactionManager)
        {
            // Sends the insured-country data as one XML string in a single call, rather than one
            // call per country, and returns @Result or -1.
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveInsuredCountryDetails");

                // The XML is passed as DbType.String. Nothing here builds or checks its structure,
                // so its shape is whatever spSaveInsuredCountryDetails reads from it.
                database.AddInParameter(dbCommand, "@XMLFlag", DbType.String, this.xmlString);
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // The message names insured countries, and the original error is kept as
                // InnerException.
                string message = string.Format("Failed to Save Insured Country Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// To Save the Event Location Country List.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public int SaveEventLocationCountryDetails(TransactionManager transactionManager)
        {
            // Same as SaveInsuredCountryDetails but targets spSaveEventLocationCountryDetails.
            // Because both methods read xmlString, the field must hold the event-location XML when
            // this one is called.
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveEventLocationCountryDetails");

                // The parameter name @XMLFlag is the same one the insured-country save uses,
                // though the procedure differs.
                database.AddInParameter(dbCommand, "@XMLFlag", DbType.String, this.xmlString);
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                string message = string.Format("Failed to Save Event Location Country Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// To Save All Country Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>integer</returns>
        public int SaveSchemeCountryMapping(TransactionManager transactionManager)
        {
            // Starts at 1 and is never changed. No @Result output parameter is added, so the
            // method returns 1 whenever the procedure runs without throwing, and failures surface
            // only as the wrapped exception.
            int result = 1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveSchemeCountryMapping");

                // Sends the XML mapping together with policyId as @PolicyMasterId; if policyId was
                // never set, 0 is sent.
                database.AddInParameter(dbCommand, "@Xml", DbType.String, this.xmlString);
                database.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, this.policyId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // ExecuteNonQuery's affected-row count is discarded, so the return value says
                    // nothing about how many rows changed.
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);
                }
                return result;
            }
            catch (Exception ex)
            {
                string message = string.Format("Failed to Save Scheme Country Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// Runs spPopulateCountryRatingMappingDetails for the current policyId and returns the
        /// whole DataSet. Unlike the parameterless populate methods above, the result depends on
        /// instance state, so set policyId first.
        /// </summary>
        public DataSet PopulateCountryRatingMapping(TransactionManager transactionManager)
        {
            try
            {
                DataSet dataSet;
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateCountryRatingMappingDetails");

                // With policyId left at 0, @PolicyMasterId = 0 is sent.
                database.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, this.policyId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    dataSet = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    dataSet = database.ExecuteDataSet(dbCommand);
                }
                return dataSet;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

		/// <summary>
		/// Returns the first result table of spPopulateRatingMatrixEventMapping for policyId, or
		/// null when that table has no rows. Callers therefore test for null rather than for an
		/// empty table.
		/// </summary>
		public DataTable PopulateRatingMatrixEventMapping(TransactionManager transactionManager)
		{
			// Stays null unless the non-empty check below passes.
			DataTable dt=null;
			try
			{
				Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulateRatingMatrixEventMapping");

                database.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, this.policyId);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					// Each ExecuteDataSet call runs the procedure again. When rows come back, the
					// null test, the row count and the assignment use three separate runs, and the
					// table returned is the one from the third run.
					if (database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0] != null && database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0].Rows.Count > 0)
					{
						dt = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
					}
				}
				else
				{
					// The same three-run pattern applies when no transaction manager is passed.
					if (database.ExecuteDataSet(dbCommand).Tables[0] != null && database.ExecuteDataSet(dbCommand).Tables[0].Rows.Count > 0)
					{
						dt = database.ExecuteDataSet(dbCommand).Tables[0];
					}
				}
				return dt;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// Returns the first result table of spPopulateSchemeCountry for policyId. Unlike
        /// PopulateRatingMatrixEventMapping, it returns an empty table as it is rather than null.
        /// </summary>
        public DataTable PopulateSchemeCountryMapping(TransactionManager transactionManager)
        {
            DataTable dt = null;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateSchemeCountry");

                database.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, this.policyId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // Indexing Tables[0] relies on the procedure returning at least one result
                    // set; with none, the indexer throws and the catch rethrows that exception.
                    dt = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dt = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dt;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public int SaveCountryRatingDetails(TransactionManager transactionManager)
        {
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spSaveCountryRatingMapping");

                database.AddInParameter(dbCommand, "@XMLCountryRating", DbType.String, this.xmlString);
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    // A value of any type other than a boxed Int32 fails the (int) cast and is
                    // wrapped by the catch below.
                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // The message names country rating mapping; the original error is kept as
                // InnerException.
                string message = string.Format("Failed to Save Country Rating Mapping Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }


        /// <summary>
        /// To Delete Country Details
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public int DeleteCountry(TransactionManager transactionManager)
        {
            // Deletes by countryId alone through spDeleteCountryDetails and returns @Result, or -1
            // when the procedure does not set it.
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spDeleteCountryDetails");

                // With countryId null, the call still runs; what the procedure does with a null id
                // is up to it.
                database.AddInParameter(dbCommand, "@CountryId", DbType.Int32, this.countryId);
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                string message = string.Format("Failed to Delete Country Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// To Delete Venue Details
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public int DeleteVenue(TransactionManager transactionManager)
        {
            // Deletes by venueId through spDeleteVenueDetails. DeleteVenueByCode does the same
            // keyed on venueCode, so use the method that matches the identifier the instance
            // holds.
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spDeleteVenueDetails");

                database.AddInParameter(dbCommand, "@VenueId", DbType.Int32, this.venueId);
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Uses the country-details message text; the original error is kept as
                // InnerException.
                string message = string.Format("Failed to Delete Country Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// To Delete Venue Details
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public int DeleteVenueByCode(TransactionManager transactionManager)
        {
            // Keyed on venueCode instead of venueId, sending 0 when venueCode was never assigned;
            // returns @Result or -1.
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spDeleteVenueDetailsByCode");

                database.AddInParameter(dbCommand, "@VenueCode", DbType.Int32, this.venueCode);
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // Uses the same message text as the other venue and country deletes;
                // InnerException holds the cause.
                string message = string.Format("Failed to Delete Country Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// To Delete Invoice Company Details
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public int DeleteInvoice(TransactionManager transactionManager)
        {
            // Deletes by invoiceId through spDeleteInvoiceDetails and returns @Result, or -1 when
            // the procedure leaves it empty.
            int result = -1;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spDeleteInvoiceDetails");

                database.AddInParameter(dbCommand, "@InvoiceId", DbType.Int32, this.invoiceId);
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);

                    if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                    {
                        result = (int)dbCommand.Parameters["@Result"].Value;
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                // The message names invoice company details; the original error is kept as
                // InnerException.
                string message = string.Format("Failed to Delete Invoice Company Details in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// To get Venue Details for given venue Id.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>DataRow</returns>
        public DataRow GetVenueDetailsById(TransactionManager transactionManager)
        {
            // Returns only the first row of the first result table for venueId; any further rows
            // are ignored.
            try
            {
                DataTable dataTable;
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spGetVenueDetailsById");

                database.AddInParameter(dbCommand, "@VenueId", DbType.Int32, this.venueId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }

                // For an unknown venue the table has no rows, so Rows[0] throws
                // IndexOutOfRangeException and the catch rethrows it. Callers get an exception
                // rather than null.
                return dataTable.Rows[0];
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To get all the Currency Details.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns>DataTable</returns>
        public DataTable PopulateCurrency(TransactionManager transactionManager)
        {
            // The null initial value is never returned, because both branches either assign a
            // table or throw.
            DataTable dataTable = null;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // spPopulateCurrency takes no parameters, so the result does not depend on any
                // instance field.
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulateCurrency");

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }

                return dataTable;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To Change exchange rate for the particular currency and update it in the country table.
        /// </summary>
        /// <param name="transactionManager"></param>
        public void ChangeExchangeRate(TransactionManager transactionManager)
        {
            // Updates the Country table directly with inline SQL rather than a stored procedure,
            // and returns nothing, so the number of rows changed is not reported.
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                // The WHERE clause matches on the currency text, so every country sharing that
                // currency gets the new rate. With three countries whose Currency equals
                // this.currency, all three rows change in one statement; with none, nothing
                // changes and no error is raised.
                DbCommand dbCommand = database.GetSqlStringCommand("UPDATE Country SET ExchangeRate = @ExchangeRate WHERE Currency = @Currency");

                // Both values go in as command parameters rather than being joined into the SQL
                // text, and exchangeRate is stored as the string it holds.
                database.AddInParameter(dbCommand, "@ExchangeRate", DbType.String, this.exchangeRate);
                database.AddInParameter(dbCommand, "@Currency", DbType.String, this.currency);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);
                }
            }
            catch (Exception ex)
            {
                // Failures, including the closed-transaction DataException, are wrapped with a
                // message about the exchange rate, and the original is kept as InnerException.
                string message = string.Format("Failed to change currency exchange rate in the database.\nReason: {0}", ex.Message);
                throw new Exception(message, ex);
            }
        }

        /// <summary>
        /// To get the details for the particular country.
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public DataTable GetCompanyWiseCurrency(TransactionManager transactionManager)
        {
            // Runs spCompanyWiseCurrency for countryId and returns its first result table, as
            // produced by the procedure.
            DataTable dataTable = null;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spCompanyWiseCurrency");

                database.AddInParameter(dbCommand, "@CountryId", DbType.Int16, this.countryId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // Same transaction rules as elsewhere: the manager must be open, and the
                    // command joins its transaction.
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dataTable;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// To check the Country Details. wehter the country is added to Event type or General Question (0 - false 1 - true)
        /// </summary>
        /// <param name="transactionManager"></param>
        /// <returns></returns>
        public int CheckCountryIdInEventTypeAndGeneralQuestion(TransactionManager transactionManager)
        {
            // Defaults to 0, so an empty @Result reads the same as the procedure reporting 0.
            int result = 0;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spCheckCountryIdInEventTypeAndGeneralQuestions");

                database.AddInParameter(dbCommand, "@CountryId", DbType.Int32, this.countryId);
                database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // The output is read once after both branches, not inside each one as the save
                    // methods do.
                    database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteNonQuery(dbCommand);
                }

                // The value is converted through ToString and Convert.ToInt32, so any value whose
                // text is an integer is accepted rather than only a boxed Int32; non-numeric text
                // raises FormatException, which is rethrown.
                if (dbCommand.Parameters["@Result"].Value != null && dbCommand.Parameters["@Result"].Value != DBNull.Value)
                {
                    result = Convert.ToInt32(dbCommand.Parameters["@Result"].Value.ToString());
                }
                return result;
            }
            catch (Exception ex)
            {
                // Rethrown unchanged, unlike the save methods, so callers see the original
                // exception type without a wrapping message.
                throw ex;
            }
        }

    }
}
