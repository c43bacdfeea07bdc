/*
 * Holds a caller's answers about an event quote, such as event type, dates, venue, countries,
 * policy and postcode, and turns a few of them into stored procedure parameters that fetch lookup
 * lists, limits and settings. A caller sets the properties a method needs, then calls it with
 * either null or a TransactionManager. With null, each method makes its own Database from the
 * HoleInOneDbConnection setting; otherwise it runs on the manager's Database and transaction,
 * which must already be open. Most methods hand back a DataSet or DataTable, but GetGeneralDetails
 * and PopulateAggregatePostCodeLimit also write output values back into selectedCurrency,
 * onlineAggregateLimit and currentOnlineAggregation.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
	/// <summary>
	/// Plain data holder whose fields start at null, 0 or DateTime.MinValue, so a caller can tell
	/// which answers have not been given yet.
	/// </summary>
	public class EventQuestion
	{

		public EventQuestion()
		{

		}
	 
		 
		#region Properties

		private string __quotationNo = null;
		
		public string quotationNo
		{
			get { return __quotationNo ; }
			set { __quotationNo = value;}
		}

		/// <summary>
		/// Read only by GetGeneralndEventDetails, which uses this numeric id rather than
		/// quotationNo; it stays 0 until a caller sets it.
		/// </summary>
		private int __quotationId = 0;

		public int quotationId
		{
			get
			{
				return __quotationId;
			}

			set
			{
				__quotationId = value;
			}
		}
		private int __eventTypeQuestionId = 0;
		
		public int eventTypeQuestionId
		{
			get { return __eventTypeQuestionId ; }
			set { __eventTypeQuestionId = value;}
		}
		
		private int __eventTypeId = 0;
		
		public int eventTypeId
		{
			get { return __eventTypeId ; }
			set { __eventTypeId = value;}
		}
		 
		private string __eventType = null;
		
		public string eventType
		{
			get { return __eventType ; }
			set { __eventType = value;}
		}

		private string __eventName = null;

		public string eventName
		{
			get { return __eventName ; }
			set { __eventName = value;}
		}

		private string __eventTypeOther = null;
		
		public string eventTypeOther
		{
			get { return __eventTypeOther ; }
			set { __eventTypeOther = value;}
		}
		
		/// <summary>
		/// The four date properties use DateTime.MinValue to mean not set; no method in this class
		/// reads them.
		/// </summary>
		private System.DateTime __venueFromDate = System.DateTime.MinValue;
		
		public System.DateTime venueFromDate
		{
			get { return __venueFromDate ; }
			set { __venueFromDate = value;}
		}
		
		private System.DateTime __venueToDate = System.DateTime.MinValue;
		
		public System.DateTime venueToDate
		{
			get { return __venueToDate ; }
			set { __venueToDate = value;}
		}

		private System.DateTime __eventFromDate = System.DateTime.MinValue;

		public System.DateTime eventFromDate
		{
			get { return __eventFromDate; }
			set { __eventFromDate = value; }
		}

		private System.DateTime __eventToDate = System.DateTime.MinValue;

		public System.DateTime eventToDate
		{
			get { return __eventToDate; }
			set { __eventToDate = value; }
		}

		/// <summary>
		/// The venue name, address lines, city, county, postcode and country name are stored for
		/// callers only; none of them is sent to a procedure here.
		/// </summary>
		private string __venueName = null;
		
		public string venueName
		{
			get { return __venueName ; }
			set { __venueName = value;}
		}
		
		private string __venueAddress1 = null;
		
		public string venueAddress1
		{
			get { return __venueAddress1 ; }
			set { __venueAddress1 = value;}
		}
	 
		private string __venueAddress2 = null;
		
		public string venueAddress2
		{
			get { return __venueAddress2 ; }
			set { __venueAddress2 = value;}
		}
	 
		private string __venueAddress3 = null;
		
		public string venueAddress3
		{
			get { return __venueAddress3 ; }
			set { __venueAddress3 = value;}
		}
	 
		private string __venueCity = null;
		
		public string venueCity
		{
			get { return __venueCity ; }
			set { __venueCity = value;}
		}
	 
		private string __venueCounty = null;
		
		public string venueCounty
		{
			get { return __venueCounty ; }
			set { __venueCounty = value;}
		}
	 
		private string __venuePostcode = null;
		
		public string venuePostcode
		{
			get { return __venuePostcode ; }
			set { __venuePostcode = value;}
		}
	 
		private int __venueCountryId = 0;
		
		public int venueCountryId
		{
			get { return __venueCountryId ; }
			set { __venueCountryId = value;}
		}

		private string __venueCountryName = null;

		public string venueCountryName
		{
			get { return __venueCountryName; }
			set { __venueCountryName = value; }
		}
		 
		/// <summary>
		/// The nullable flags have three states, with null meaning the question has not been
		/// answered, as opposed to false.
		/// </summary>
		private System.Nullable<Boolean>  __isIndoorType = null;
		
		public System.Nullable<Boolean> isIndoorType
		{
			get { return __isIndoorType ; }
			set { __isIndoorType = value;}
		}
	 
		private System.Nullable<Boolean>  __isOutdoorType = null;
		
		public System.Nullable<Boolean> isOutdoorType
		{
			get { return __isOutdoorType ; }
			set { __isOutdoorType = value;}
		}
	 
		private System.Nullable<Boolean>  __isTemporaryStructure = null;
		
		public System.Nullable<Boolean> isTemporaryStructure
		{
			get { return __isTemporaryStructure ; }
			set { __isTemporaryStructure = value;}
		}
	 
		private int __insuredCountryId = 0;
		
		public int insuredCountryId
		{
			get { return __insuredCountryId ; }
			set { __insuredCountryId = value;}
		}


		private string __currency = null;
		
		public string currency
		{
			get { return __currency ; }
			set { __currency = value;}
		}

		private int __policyMasterId = 0;
		
		public int policyMasterId
		{
			get{ return __policyMasterId;}
			set {__policyMasterId = value;}
		}

	    private string __postcode = null;
		
		public string postcode
		{
			get { return __postcode ; }
			set { __postcode = value;}
		}
		 
		private decimal __currentOnlineAggregation = 0;
		
		public decimal currentOnlineAggregation
		{
			get { return __currentOnlineAggregation ; }
			set { __currentOnlineAggregation = value;}
		}
		 
		private System.Nullable<decimal>  __onlineAggregateLimit = null;
		
		public System.Nullable<decimal> onlineAggregateLimit
		{
			get { return __onlineAggregateLimit ; }
			set { __onlineAggregateLimit = value;}
		}
		 
		private string __selectedCurrency = null;
		
		public string selectedCurrency
		{
			get { return __selectedCurrency ; }
			set { __selectedCurrency = value;}
		}
		 
		private System.Nullable<Boolean>  __isFromFirework = null;
		
		public System.Nullable<Boolean> isFromFirework
		{
			get { return __isFromFirework ; }
			set { __isFromFirework = value;}
		}
		#endregion


		#region Methods

		/// <summary>
		/// Fetches the event names for policyMasterId and quotationNo from spPopulateEventNames,
		/// returning every result table the procedure produces as one DataSet.
		/// </summary>
		public System.Data.DataSet PolpulateEventList(TransactionManager transactionManager)
		{
			DbConnection dbCon = null;	
			DataSet ds = new DataSet();
			try
			{	
				// A null transactionManager means a standalone call on a Database built from
				// configuration; otherwise the manager's Database is used so the command can join
				// its transaction.
				Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;
				
				DbCommand dbCommand;
				dbCommand = myDatabase.GetStoredProcCommand("spPopulateEventNames");

                myDatabase.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, policyMasterId);
                myDatabase.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);

                if (transactionManager == null)
				{
					ds = myDatabase.ExecuteDataSet(dbCommand);
				}
				else
				{
					// The open check runs only after the parameters are added and before anything
					// executes, so a closed manager throws a DataException and nothing reaches the
					// database.
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}

					// Passing the manager's TransactionObject keeps this read inside the caller's
					// transaction, so it sees that transaction's uncommitted changes.
					ds = myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);						
				}
				
				return ds;
			}
			catch (Exception ex)
			{
				throw ex;
			}		
			finally
			{
				if (dbCon != null)
				{						
					dbCon.Close();					
					dbCon = null;
				}
			}
		}

		/// <summary>
		/// Lists the event country names for policyMasterId through spPopulateEventCountryNames; no
		/// quotation is involved.
		/// </summary>
		public System.Data.DataSet PolpulateEventCountryNames(TransactionManager transactionManager)
		{
			DbConnection dbCon = null;	
			DataSet ds = new DataSet();
			try
			{	
				Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;
				
				DbCommand dbCommand;
				dbCommand = myDatabase.GetStoredProcCommand("spPopulateEventCountryNames");                
				myDatabase.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, policyMasterId);
                
				if (transactionManager == null)
				{
					ds = myDatabase.ExecuteDataSet(dbCommand);
				}
				else
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}

					ds = myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);						
				}
				
				return ds;
			}
			catch (Exception ex)
			{
				throw ex;
			}		
			finally
			{
				if (dbCon != null)
				{						
					dbCon.Close();					
					dbCon = null;
				}
			}
		}

		/// <summary>
		/// Same country name lookup as PolpulateEventCountryNames, but keyed only by quotationNo,
		/// so policyMasterId is not needed here.
		/// </summary>
		public System.Data.DataSet PolpulateEventCountryNamesBasedOnQuotation(TransactionManager transactionManager)
		{
			DbConnection dbCon = null;
			DataSet ds = new DataSet();
			try
			{
				Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;

				DbCommand dbCommand;
				dbCommand = myDatabase.GetStoredProcCommand("spPopulateEventCountryNamesBasedOnQuotation");
				myDatabase.AddInParameter(dbCommand, "@QuotationNo", DbType.String, quotationNo);

				if (transactionManager == null)
				{
					ds = myDatabase.ExecuteDataSet(dbCommand);
				}
				else
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}

					ds = myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
				}

				return ds;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dbCon != null)
				{
					dbCon.Close();
					dbCon = null;
				}
			}
		}

		/// <summary>
		/// Gets the public liability sum insured choices for this pairing of insured country, venue
		/// country, event type and policy, narrowed by the firework flag.
		/// </summary>
		public System.Data.DataSet PopulatePublicLiabilitySumInsured(TransactionManager transactionManager)
		{
			DbConnection dbCon = null;	
			DataSet ds = new DataSet();
			try
			{	
				Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;
				
				DbCommand dbCommand;
				dbCommand = myDatabase.GetStoredProcCommand("spPopulatePublicLiabilitySumInsured"); 

				myDatabase.AddInParameter(dbCommand,"@inSuredCountryId",DbType.Int32,insuredCountryId);
				
				myDatabase.AddInParameter(dbCommand,"@venueCountryId",DbType.Int32,venueCountryId);
				
				myDatabase.AddInParameter(dbCommand,"@eventTypeId",DbType.Int32,eventTypeId);
				 
				myDatabase.AddInParameter(dbCommand,"@policyMasterId",DbType.Int32,policyMasterId);

				// isFromFirework is nullable, so an unanswered flag is sent as no value at all
				// rather than as false.
				myDatabase.AddInParameter(dbCommand,"@isFromFirework",DbType.Boolean,isFromFirework); 
				 
				if (transactionManager == null)
				{
					ds = myDatabase.ExecuteDataSet(dbCommand);
				}
				else
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}

					ds = myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);						
				}
				
				return ds;
			}
			catch (Exception ex)
			{
				throw ex;
			}		
			finally
			{
				if (dbCon != null)
				{						
					dbCon.Close();					
					dbCon = null;
				}
			}
		}

		/// <summary>
		/// Takes the same inputs as PopulatePublicLiabilitySumInsured but returns the attendance
		/// bands from spPopulatePublicLiabilityAttendance.
		/// </summary>
		public System.Data.DataSet PopulatePublicLiabilityAttendance(TransactionManager transactionManager)
		{
			DbConnection dbCon = null;	
			DataSet ds = new DataSet();
			try
			{	
				Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;
				
				DbCommand dbCommand;
				dbCommand = myDatabase.GetStoredProcCommand("spPopulatePublicLiabilityAttendance"); 

				myDatabase.AddInParameter(dbCommand,"@inSuredCountryId",DbType.Int32,insuredCountryId);
				
				myDatabase.AddInParameter(dbCommand,"@venueCountryId",DbType.Int32,venueCountryId);
				
				myDatabase.AddInParameter(dbCommand,"@eventTypeId",DbType.Int32,eventTypeId);
				 
				myDatabase.AddInParameter(dbCommand,"@policyMasterId",DbType.Int32,policyMasterId);

				// The procedure names this parameter @isFireAttendance, and its value comes from
				// the isFromFirework property.
				myDatabase.AddInParameter(dbCommand,"@isFireAttendance",DbType.Boolean,isFromFirework);
				 
				if (transactionManager == null)
				{
					ds = myDatabase.ExecuteDataSet(dbCommand);
				}
				else
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}

					ds = myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);						
				}
				
				return ds;
			}
			catch (Exception ex)
			{
				throw ex;
			}		
			finally
			{
				if (dbCon != null)
				{						
					dbCon.Close();					
					dbCon = null;
				}
			}
		}

		/// <summary>
		/// Asks spGetAllowedCategories which categories are allowed for the insured country and the
		/// event location country, which is venueCountryId.
		/// </summary>
		public System.Data.DataSet CheckActiveCategories(TransactionManager transactionManager)
		{
			DbConnection dbCon = null;	
			DataSet ds = new DataSet();
			try
			{	
				Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;
				
				DbCommand dbCommand;
				dbCommand = myDatabase.GetStoredProcCommand("spGetAllowedCategories"); 
				myDatabase.AddInParameter(dbCommand,"@insuredCountryId",DbType.Int32,insuredCountryId);				
				myDatabase.AddInParameter(dbCommand,"@eventLocationCountryId",DbType.Int32,venueCountryId);
				
				 
				if (transactionManager == null)
				{
					ds = myDatabase.ExecuteDataSet(dbCommand);
				}
				else
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}

					ds = myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);						
				}
				
				return ds;
			}
			catch (Exception ex)
			{
				throw ex;
			}		
			finally
			{
				if (dbCon != null)
				{						
					dbCon.Close();					
					dbCon = null;
				}
			}
		}
		/// <summary>
		/// Returns the general settings DataSet and, as a side effect, stores the procedure's
		/// currency output in selectedCurrency.
		/// </summary>
		public System.Data.DataSet GetGeneralDetails(TransactionManager transactionManager)
		{
			DbConnection dbCon = null;
			try
			{
				Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;

				DbCommand dbCommand;
				dbCommand = myDatabase.GetStoredProcCommand("spGetGeneralSettings");
				myDatabase.AddInParameter(dbCommand, "@inSuredCountryId", DbType.Int32, insuredCountryId);

				myDatabase.AddInParameter(dbCommand, "@venueCountryId", DbType.Int32, venueCountryId);

				myDatabase.AddInParameter(dbCommand, "@eventTypeId", DbType.Int32, eventTypeId);

				myDatabase.AddInParameter(dbCommand, "@policyMasterId", DbType.Int32, policyMasterId);

				myDatabase.AddInParameter(dbCommand, "@isFromFirework", DbType.Boolean, isFromFirework);

				// Output parameter sized for up to 50 characters; it can only be read after the
				// command has executed.
				myDatabase.AddOutParameter(dbCommand, "@selectedCurrency", DbType.String, 50);

				DataSet ds;
				if (transactionManager == null)
				{
					 ds = myDatabase.ExecuteDataSet(dbCommand);
				}
				else
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}

					 ds = myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
				}
				// When the output is DBNull, selectedCurrency keeps its earlier value rather than
				// being cleared. For example, a value of "GBP" set by an earlier call survives a
				// call that returns NULL.
				if (!myDatabase.GetParameterValue(dbCommand, "@selectedCurrency").Equals(System.DBNull.Value))
				{
					selectedCurrency = System.Convert.ToString(myDatabase.GetParameterValue(dbCommand, "@selectedCurrency"));
				}
				return ds;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dbCon != null)
				{
					dbCon.Close();
					dbCon = null;
				}
			}
		}
		/// <summary>
		/// Looks up the general and event details for quotationId and returns only the first result
		/// table, or null when the procedure returns no tables.
		/// </summary>
		public System.Data.DataTable GetGeneralndEventDetails(TransactionManager transactionManager)
		{
			DbConnection dbCon = null;
			System.Data.DataTable dt = null;
			try
			{
				Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;

				DbCommand dbCommand;
				dbCommand = myDatabase.GetStoredProcCommand("spGetGenralAndEventDetails");

				myDatabase.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

				if (transactionManager == null)
				{
					// The table count is checked first, so Tables[0] is only read when at least
					// one table exists; with zero tables dt stays null.
					if (myDatabase.ExecuteDataSet(dbCommand).Tables.Count > 0)
					{
						dt = myDatabase.ExecuteDataSet(dbCommand).Tables[0];
					}
				}
				else
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					// Same table count check as the standalone branch, run inside the caller's
					// open transaction.
					if (myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
					{
						dt = myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
					}
				}
				return dt;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dbCon != null)
				{
					dbCon.Close();
					dbCon = null;
				}
			}
		}
		/// <summary>
		/// Returns the first table of referral group details for the country, event type and policy
		/// pairing, or null when no table comes back.
		/// </summary>
		public System.Data.DataTable GetGroupDetailsForReferral(TransactionManager transactionManager)
		{
			DbConnection dbCon = null;
			System.Data.DataTable dt = null;
			try
			{
				Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;

				DbCommand dbCommand;
				dbCommand = myDatabase.GetStoredProcCommand("spGetGroupDetailsForReferral");
				myDatabase.AddInParameter(dbCommand, "@inSuredCountryId", DbType.Int32, insuredCountryId);
				myDatabase.AddInParameter(dbCommand, "@venueCountryId", DbType.Int32, venueCountryId);
				myDatabase.AddInParameter(dbCommand, "@eventTypeId", DbType.Int32, eventTypeId);
				myDatabase.AddInParameter(dbCommand, "@policyMasterId", DbType.Int32, policyMasterId);

				if (transactionManager == null)
				{
					if (myDatabase.ExecuteDataSet(dbCommand).Tables.Count > 0)
					{
						dt = myDatabase.ExecuteDataSet(dbCommand).Tables[0];
					}
				}
				else
				{
					if (!transactionManager.IsOpen)
					{
						throw new DataException("Transaction must be open before executing a query.");
					}
					if (myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0)
					{
						dt = myDatabase.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
					}
				}
				return dt;
			}
			catch (Exception ex)
			{
				throw ex;
			}
			finally
			{
				if (dbCon != null)
				{
					dbCon.Close();
					dbCon = null;
				}
			}
		}
        /// <summary>
        /// Fetches the aggregate limit and the running online aggregation for postcode and writes
        /// both into properties instead of returning them.
        /// </summary>
        public void PopulateAggregatePostCodeLimit(TransactionManager transactionManager)
        {
            DbConnection dbCon = null;
            try
            {
                Database myDatabase = transactionManager == null ? DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection) : transactionManager.Database;

                DbCommand dbCommand;
                dbCommand = myDatabase.GetStoredProcCommand("spPopulatePostCodeLimit");
                myDatabase.AddInParameter(dbCommand, "@PostCode", DbType.String, postcode);
                // The size argument of 10 is passed as the parameter size; precision 18 and scale 2
                // match the procedure's decimal out values, so their pence come back.
                myDatabase.AddParameter(dbCommand, "@OnlineAggregateLimit", DbType.Decimal, 10, ParameterDirection.Output, true, 18, 2, null, DataRowVersion.Default, null);
                myDatabase.AddParameter(dbCommand, "@CurrentOnlineAggregation", DbType.Decimal, 10, ParameterDirection.Output, true, 18, 2, null, DataRowVersion.Default, null);
                
                if (transactionManager == null)
                {
                    // ExecuteNonQuery is enough here because the results come back only through
                    // the two output parameters, with no rows to read.
                    myDatabase.ExecuteNonQuery(dbCommand);
                }
                else
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    myDatabase.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
                }

                // Each output is checked for DBNull on its own. For example, a NULL limit with an
                // aggregation of 1250.50 leaves onlineAggregateLimit as it was and sets
                // currentOnlineAggregation to 1250.50.
                if (!myDatabase.GetParameterValue(dbCommand, "@OnlineAggregateLimit").Equals(System.DBNull.Value))
                    onlineAggregateLimit = Convert.ToDecimal(myDatabase.GetParameterValue(dbCommand, "@OnlineAggregateLimit"));
                if (!myDatabase.GetParameterValue(dbCommand, "@CurrentOnlineAggregation").Equals(System.DBNull.Value))
                    currentOnlineAggregation = Convert.ToDecimal(myDatabase.GetParameterValue(dbCommand, "@CurrentOnlineAggregation"));
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (dbCon != null)
                {
                    dbCon.Close();
                    dbCon = null;
                }
            }
        }

        #endregion
    }

}
