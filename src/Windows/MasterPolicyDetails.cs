/*
 * Maps one master policy record onto SQL Server stored procedures through the Enterprise Library
 * data block. It also serves the paged policy grid and several lookup lists. Callers set the
 * properties first, because the methods read their inputs from the instance; the exceptions are
 * the grid's filter and sort tables and the cover holder id, which come in as arguments. Every
 * method accepts an optional transaction manager and follows the same path. It builds a stored
 * procedure command, adds parameters, executes it on the caller's open transaction or on a fresh
 * Database, then reads output parameters or the first result table.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Linq;
using System.Web;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects.Windows
{
	/// <summary>
	/// Instance fields act as the parameter set for the procedures below, and SavePolicyDetails
	/// writes its new id back into one of them. No connection is stored on the object, so the same
	/// instance can be run under different transaction managers or none.
	/// </summary>
	public class MasterPolicyDetails
	{
		#region Properties
		private CountryMaster _countryMasterObj;
		public CountryMaster countryMasterObj
		{
			get { return _countryMasterObj; }
			set { _countryMasterObj = value; }
		}

		private int? _masterPolicyId;
		public int? masterPolicyId
		{
			get { return _masterPolicyId; }
			set { _masterPolicyId = value; }
		}

		private string _certificateNo;
		public string certificateNo
		{
			get { return _certificateNo; }
			set { _certificateNo = value; }
		}

		private int _newMasterPolicyId = 0;
		public int newMasterPolicyId
		{
			get { return _newMasterPolicyId; }
			set { _newMasterPolicyId = value; }
		}

		/// <summary>
		/// Non-nullable, as are reassuranceTypeId, policyTypeId, renewalTypeId, invoiceMethodId,
		/// consultantId and divisionId. If never set, they are sent to the save procedures as 0.
		/// </summary>
		private int _sOBTypeId;
		public int sOBTypeId
		{
			get { return _sOBTypeId; }
			set { _sOBTypeId = value; }
		}

		private int? _sOBBrokerId;
		public int? sOBBrokerId
		{
			get { return _sOBBrokerId; }
			set { _sOBBrokerId = value; }
		}

		private int? _sOBContactId;
		public int? sOBContactId
		{
			get { return _sOBContactId; }
			set { _sOBContactId = value; }
		}

		private int? _sOBForeignBrokerId;
		public int? sOBForeignBrokerId
		{
			get { return _sOBForeignBrokerId; }
			set { _sOBForeignBrokerId = value; }
		}

		private int _reassuranceTypeId;
		public int reassuranceTypeId
		{
			get { return _reassuranceTypeId; }
			set { _reassuranceTypeId = value; }
		}

		private int _policyTypeId;
		public int policyTypeId
		{
			get { return _policyTypeId; }
			set { _policyTypeId = value; }
		}

		private int _renewalTypeId;
		public int renewalTypeId
		{
			get { return _renewalTypeId; }
			set { _renewalTypeId = value; }
		}

		private int _invoiceMethodId;
		public int invoiceMethodId
		{
			get { return _invoiceMethodId; }
			set { _invoiceMethodId = value; }
		}

		private int? _invoiceCompanyId;
		public int? invoiceCompanyId
		{
			get { return _invoiceCompanyId; }
			set { _invoiceCompanyId = value; }
		}

		private int? _introducerId;
		public int? introducerId
		{
			get { return _introducerId; }
			set { _introducerId = value; }
		}

		private int? _invoiceBrokerId;
		public int? invoiceBrokerId
		{
			get { return _invoiceBrokerId; }
			set { _invoiceBrokerId = value; }
		}

		private int? _invoiceIntroducerId;
		public int? invoiceIntroducerId
		{
			get { return _invoiceIntroducerId; }
			set { _invoiceIntroducerId = value; }
		}

		private int? _invoiceAssuredId;
		public int? invoiceAssuredId
		{
			get { return _invoiceAssuredId; }
			set { _invoiceAssuredId = value; }
		}

		/// <summary>
		/// Dates are passed to the save procedure exactly as set; this class does not compare
		/// startDate with endDate.
		/// </summary>
		private DateTime? _startDate;
		public DateTime? startDate
		{
			get { return _startDate; }
			set { _startDate = value; }
		}

		private DateTime? _endDate;
		public DateTime? endDate
		{
			get { return _endDate; }
			set { _endDate = value; }
		}

		/// <summary>
		/// The amount fields are nullable decimals sent as DbType.Decimal by SavePolicyDetails.
		/// This class does no rounding or range checking.
		/// </summary>
		private decimal? _totalSumInsured;
		public decimal? totalSumInsured
		{
			get { return _totalSumInsured; }
			set { _totalSumInsured = value; }
		}

		private decimal? _cancellationAmount;
		public decimal? cancellationAmount
		{
			get { return _cancellationAmount; }
			set { _cancellationAmount = value; }
		}

		private decimal? _nonAppearanceAmount;
		public decimal? nonAppearanceAmount
		{
			get { return _nonAppearanceAmount; }
			set { _nonAppearanceAmount = value; }
		}

		private decimal? _allRisksAmount;
		public decimal? allRisksAmount
		{
			get { return _allRisksAmount; }
			set { _allRisksAmount = value; }
		}

		private decimal? _publicLiabilityAmount;
		public decimal? publicLiabilityAmount
		{
			get { return _publicLiabilityAmount; }
			set { _publicLiabilityAmount = value; }
		}

		private decimal? _employersLiabilityAmount;
		public decimal? employersLiabilityAmount
		{
			get { return _employersLiabilityAmount; }
			set { _employersLiabilityAmount = value; }
		}

		private decimal? _contractBonusAmount;
		public decimal? contractBonusAmount
		{
			get { return _contractBonusAmount; }
			set { _contractBonusAmount = value; }
		}

		private int _consultantId;
		public int consultantId
		{
			get { return _consultantId; }
			set { _consultantId = value; }
		}

		private int _divisionId;
		public int divisionId
		{
			get { return _divisionId; }
			set { _divisionId = value; }
		}

		private int _assuredId;
		public int assuredId
		{
			get { return _assuredId; }
			set { _assuredId = value; }
		}

		/// <summary>
		/// UnderwriterReferenceId and UnderwriterId are filters shared by the by-broker and
		/// by-assured lookups; neither save method sends them.
		/// </summary>
		private int? _UnderwriterReferenceId;
		public int? UnderwriterReferenceId
		{
			get { return _UnderwriterReferenceId; }
			set { _UnderwriterReferenceId = value; }
		}

		private int? _UnderwriterId;
		public int? UnderwriterId
		{
			get { return _UnderwriterId; }
			set { _UnderwriterId = value; }
		}

		/// <summary>
		/// Sent only by SaveWebPolicyDetails, together with quotationId.
		/// </summary>
		private string _GeneralQuestion;
		public string GeneralQuestion
		{
			get { return _GeneralQuestion; }
			set { _GeneralQuestion = value; }
		}

		private int? _quotationId;
		public int? quotationId
		{
			get { return _quotationId; }
			set { _quotationId = value; }
		}

		private string _UMR;
		public string UMR
		{
			get { return _UMR; }
			set { _UMR = value; }
		}
		#endregion //external market
		#region policyinfo
		/// <summary>
		/// PromoCode, GCLID and MarketingCampaignKeywords are free text sent as strings by
		/// SavePolicyDetails. Nothing here trims or checks them.
		/// </summary>
		private string _PromoCode;
		public string PromoCode
		{
			get { return _PromoCode; }
			set { _PromoCode = value; }
		}

		private string _GCLID;
		public string GCLID
		{
			get { return _GCLID; }
			set { _GCLID = value; }
		}

		private string _MarketingCampaignKeywords;
		public string MarketingCampaignKeywords
		{
			get { return _MarketingCampaignKeywords; }
			set { _MarketingCampaignKeywords = value; }
		}


		private Nullable<decimal> _PrizeAmount;
		public Nullable<decimal> PrizeAmount
		{
			get { return _PrizeAmount; }
			set { _PrizeAmount = value; }
		}

		private int? _ClassOfBusinessId;
		public int? ClassOfBusinessId
		{
			get { return _ClassOfBusinessId; }
			set { _ClassOfBusinessId = value; }
		}

		private int? _NonRenewalID;
		public int? NonRenewalID
		{
			get { return _NonRenewalID; }
			set { _NonRenewalID = value; }
		}

		/// <summary>
		/// Saved by SavePolicyDetails. PopulateCoverHolder does not read this property; it uses its
		/// own argument of the same name.
		/// </summary>
		private Nullable<int> _CoverholderID;
		public Nullable<int> CoverholderID
		{
			get { return _CoverholderID; }
			set { _CoverholderID = value; }
		}

		private Nullable<int> _ApplicationSourceId;
		public Nullable<int> ApplicationSourceId
		{
			get { return _ApplicationSourceId; }
			set { _ApplicationSourceId = value; }
		}

		private Nullable<int> _AdvertiseLinkId;
		public Nullable<int> AdvertiseLinkId
		{
			get { return _AdvertiseLinkId; }
			set { _AdvertiseLinkId = value; }
		}

		/// <summary>
		/// Nullable flag sent as DbType.Boolean by SavePolicyDetails.
		/// </summary>
		private Nullable<bool> _RenewedAnnual;
		public Nullable<bool> RenewedAnnual
		{
			get { return _RenewedAnnual; }
			set { _RenewedAnnual = value; }
		}

		private string _SurplusLinesLicence;
		public string SurplusLinesLicence
		{
			get { return _SurplusLinesLicence; }
			set { _SurplusLinesLicence = value; }
		}

		private int _policyBasisId;
		public int policyBasisId
		{
			get { return _policyBasisId; }
			set { _policyBasisId = value; }
		}

        private int? _BusinessStreamId;
        public int? BusinessStreamId
        {
            get { return _BusinessStreamId; }
            set { _BusinessStreamId = value; }
        }
        #endregion //policyinfo

        private int _startRow;
	    public int startRow
	    {
	        get { return _startRow; }
	        set { _startRow = value; }
	    }

        private int _endRow;
        public int endRow
        {
            get { return _endRow; }
            set { _endRow = value; }
        }
        #region Methods

        /// <summary> 
        /// The function is used to Save the Policy Details. 
        /// </summary> 
        /// <param name="transactionManager">The transaction manager wrapper.</param> 
        /// <returns>Return IsExists</returns>
        public int SavePolicyDetails(TransactionManager transactionManager)
		{
			// Holds -1 until the procedure returns a non-null @IsExists. Any other value is
			// whatever the procedure assigns.
			int isExists = -1;
			try
			{
				// With a transaction manager, its Database is used so the command joins the
				// caller's transaction. Without one, a Database for the shared connection name is
				// created for this call alone. Every method below chooses its database the same
				// way.
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spCreateMasterPolicyDetails");

				// Each name must match a parameter declared by spCreateMasterPolicyDetails,
				// because the values are bound by name.
				database.AddInParameter(dbCommand, "@MasterPolicyId", DbType.Int32, masterPolicyId);
				database.AddInParameter(dbCommand, "@CertificateNo", DbType.String, certificateNo);
				database.AddInParameter(dbCommand, "@SOBTypeId", DbType.Int32, sOBTypeId);
				database.AddInParameter(dbCommand, "@SOBBrokerId", DbType.Int32, sOBBrokerId);
				database.AddInParameter(dbCommand, "@SOBContactId", DbType.Int32, sOBContactId);
				database.AddInParameter(dbCommand, "@SOBForeignBrokerId", DbType.Int32, sOBForeignBrokerId);
				database.AddInParameter(dbCommand, "@ReassuranceTypeId", DbType.Int32, reassuranceTypeId);
				database.AddInParameter(dbCommand, "@PolicyTypeId", DbType.Int32, policyTypeId);
				database.AddInParameter(dbCommand, "@RenewalTypeId", DbType.Int32, renewalTypeId);
				database.AddInParameter(dbCommand, "@InvoiceMethodId", DbType.Int32, invoiceMethodId);
				database.AddInParameter(dbCommand, "@InvoiceCompanyId", DbType.Int32, invoiceCompanyId);
				database.AddInParameter(dbCommand, "@IntroducerId", DbType.Int32, introducerId);
				database.AddInParameter(dbCommand, "@InvoiceBrokerId", DbType.Int32, invoiceBrokerId);
				database.AddInParameter(dbCommand, "@InvoiceIntroducerId", DbType.Int32, invoiceIntroducerId);
				database.AddInParameter(dbCommand, "@InvoiceAssuredId", DbType.Int32, invoiceAssuredId);
				database.AddInParameter(dbCommand, "@StartDate", DbType.DateTime, startDate);
				database.AddInParameter(dbCommand, "@EndDate", DbType.DateTime, endDate);
				database.AddInParameter(dbCommand, "@TotalSumInsured", DbType.Decimal, totalSumInsured);
				database.AddInParameter(dbCommand, "@CancellationAmount", DbType.Decimal, cancellationAmount);
				database.AddInParameter(dbCommand, "@NonAppearanceAmount", DbType.Decimal, nonAppearanceAmount);
				database.AddInParameter(dbCommand, "@AllRisksAmount", DbType.Decimal, allRisksAmount);
				database.AddInParameter(dbCommand, "@PublicLiabilityAmount", DbType.Decimal, publicLiabilityAmount);
				database.AddInParameter(dbCommand, "@EmployersLiabilityAmount", DbType.Decimal, employersLiabilityAmount);
				database.AddInParameter(dbCommand, "@ContractBonusAmount", DbType.Decimal, contractBonusAmount);
				database.AddInParameter(dbCommand, "@ConsultantId", DbType.Int32, consultantId);
				database.AddInParameter(dbCommand, "@DivisionId", DbType.Int32, divisionId);
				database.AddInParameter(dbCommand, "@UMR", DbType.String, UMR);
				database.AddInParameter(dbCommand, "@ClassOfBusinessId", DbType.Int32, ClassOfBusinessId);

                database.AddInParameter(dbCommand, "@BusinessStreamId", DbType.Int32, BusinessStreamId);

                database.AddInParameter(dbCommand, "@RenewedAnnual", DbType.Boolean, RenewedAnnual);
				database.AddInParameter(dbCommand, "@PrizeAmount", DbType.Decimal, PrizeAmount);
				database.AddInParameter(dbCommand, "@CoverholderID", DbType.Int32, CoverholderID);

				database.AddInParameter(dbCommand, "@PromoCode", DbType.String, PromoCode);
				database.AddInParameter(dbCommand, "@ApplicationSourceId", DbType.Int32, ApplicationSourceId);
				database.AddInParameter(dbCommand, "@GCLID", DbType.String, GCLID);
				database.AddInParameter(dbCommand, "@AdvertiseLinkId", DbType.Int32, AdvertiseLinkId);
				database.AddInParameter(dbCommand, "@MarketingCampaignKeywords", DbType.String, MarketingCampaignKeywords);
				database.AddInParameter(dbCommand, "@NonRenewalID", DbType.Int32, NonRenewalID);
				database.AddInParameter(dbCommand, "@SurplusLinesLicence", DbType.String, SurplusLinesLicence);

				// Size 4 is the byte width of an Int32. Both outputs hold values only after the
				// command has executed.
				database.AddOutParameter(dbCommand, "@IsExists", DbType.Int32, 4);
				database.AddOutParameter(dbCommand, "@NewMasterPolicyId", DbType.Int32, 4);

				database.AddInParameter(dbCommand, "@PolicyBasisId", DbType.String, policyBasisId);

				// A supplied but closed transaction is refused before anything runs. In this
				// method, the DataException is then caught and wrapped by the handler below like
				// any other failure.
				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
					database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
				}
				else
				{
					database.ExecuteNonQuery(dbCommand);
				}

				// Both null and DBNull are checked, since an output the procedure never assigns
				// comes back as DBNull. The direct cast assumes the provider returns a boxed
				// Int32.
				if (dbCommand.Parameters["@IsExists"].Value != null && dbCommand.Parameters["@IsExists"].Value != System.DBNull.Value)
				{
					isExists = (int)dbCommand.Parameters["@IsExists"].Value;
				}

				// Example: if the procedure sets @NewMasterPolicyId to 57, newMasterPolicyId
				// becomes 57. If it leaves the value DBNull, the property keeps its previous
				// value.
				if (dbCommand.Parameters["@NewMasterPolicyId"].Value != null && dbCommand.Parameters["@NewMasterPolicyId"].Value != System.DBNull.Value)
				{
					newMasterPolicyId = (int)dbCommand.Parameters["@NewMasterPolicyId"].Value;
				}
				return isExists;
			}
			catch (Exception ex)
			{
				// Every failure is rethrown as a plain Exception. Its message includes the inner
				// message, and the original exception is kept as InnerException.
				string errorMsg = string.Format("Failed to Save Policy Details Details in the database.\nReason: {0}", ex.Message);
				throw new Exception(errorMsg, ex);
			}
		}


		/// <summary>
		/// This function is used to populate all records from PolicyDetails
		/// </summary>
		/// <param name="transactionManager">The transaction manager wrapper</param>
		/// <returns>Return a datatable</returns>
		public DataTable PopulatePolicyDetails(TransactionManager transactionManager,
			DataTable filterTable, DataTable sortTable)
		{
			// Returns the single page of the policy grid that spPopulatePolicyList_Updated
			// produces from startRow, endRow and the two tables passed in.
			DataTable dataTable;
			// Fixed to true, so the paged procedure with filter and sort parameters is the one
			// that runs.
			bool isNewProcedure = true;
			try
			{
				DbCommand dbCommand;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
			    if (isNewProcedure)
			    {
			        dbCommand = database.GetStoredProcCommand("spPopulatePolicyList_Updated");
			        database.AddInParameter(dbCommand, "@startRow", DbType.Int32, startRow);
			        database.AddInParameter(dbCommand, "@endRow", DbType.Int32, endRow);
			        // Table-valued parameters need a SqlParameter of type Structured that names
			        // the server table type. The columns of filterTable and sortTable must
			        // therefore match dbo.FilterTableType and dbo.SortTableType. Adding a
			        // SqlParameter works only when the command is a SqlCommand, so this path needs
			        // a SQL Server database.
			        var gridFiltersParameter = new SqlParameter("@gridFilters", SqlDbType.Structured) { Value = filterTable, TypeName = "dbo.FilterTableType" };
			        dbCommand.Parameters.Add(gridFiltersParameter);
			        var gridSortParameter = new SqlParameter("@gridSort", SqlDbType.Structured) { Value = sortTable, TypeName = "dbo.SortTableType" };
			        dbCommand.Parameters.Add(gridSortParameter);
                }
			    else
			        dbCommand = database.GetStoredProcCommand("spPopulatePolicyList");

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
					// Only Tables[0] is returned, so any further result sets the procedure
					// produces are dropped. The other Populate methods below do the same.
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
				// The caught exception is rethrown without wrapping, unlike in the save methods,
				// so callers see the original exception type.
				throw ex;
			}
		}

		/// <summary>
		/// Reads the PolicyCount column from the first row returned by GetTotalPolicyCount; if no
		/// rows come back, the result stays 0. No filter table is sent, so the count does not
		/// follow the filters given to PopulatePolicyDetails.
		/// </summary>
		public int TotalPolicyCount(TransactionManager transactionManager)
		{
			int result = 0;
			try
			{
				Database db = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand cmd = db.GetStoredProcCommand("GetTotalPolicyCount");
				DataTable dt;
				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
					dt = db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
					if (dt.Rows.Count > 0)
					{
						// Convert.ToInt32 accepts any numeric column type; for example, a long
						// 1200 becomes 1200.
						result = Convert.ToInt32(dt.Rows[0]["PolicyCount"]);
					}
				}
				else
				{
					dt = db.ExecuteDataSet(cmd).Tables[0];
					if (dt.Rows.Count > 0)
					{
						result = Convert.ToInt32(dt.Rows[0]["PolicyCount"]);
					}
				}
				return result;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		#region policyinfo

		/// <summary>
		/// No parameters are sent, so the whole advertisement list returned by
		/// spPopulateAdvertisementDetails comes back in one table.
		/// </summary>
		public DataTable PopulateAdvertiseLink(TransactionManager transactionManager)
		{
			try
			{
				DataTable dataTable;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulateAdvertisementDetails");

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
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

		public DataTable PopulateNonRenewalReason(TransactionManager transactionManager)
		{
			try
			{
				DataTable dataTable;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulateNonRenewalReason");
				database.AddInParameter(dbCommand, "@PopulateOnGrid", DbType.Boolean, true);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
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

		public DataTable PopulateApplicationSource(TransactionManager transactionManager)
		{
			try
			{
				DataTable dataTable;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulateApplicationSource");
				database.AddInParameter(dbCommand, "@PopulateOnGrid", DbType.Boolean, true);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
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

		public DataTable PopulateCoverHolder(TransactionManager transactionManager, int CoverholderID)
		{
			try
			{
				DataTable dataTable;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulateCoverHolder");
				database.AddInParameter(dbCommand, "@PopulateOnGrid", DbType.Boolean, true);
				if (CoverholderID != 0)
				{
					database.AddInParameter(dbCommand, "@CoverholderID", DbType.Int32, CoverholderID);
				}

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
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

		public DataTable PopulateClassofBusiness(TransactionManager transactionManager)
		{
			try
			{
				DataTable dataTable;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulateClassofBusiness");
				database.AddInParameter(dbCommand, "@PopulateOnGrid", DbType.Boolean, true);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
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
		#endregion //policyinfo

		public int CopyPolicyDetails(TransactionManager transactionManager)
		{
			try
			{
				int result;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spCopyMasterPolicyDetails");
				database.AddInParameter(dbCommand, "@masterPolicyId", DbType.Int32, masterPolicyId);
				database.AddOutParameter(dbCommand, "@result", DbType.Int32, 4);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
					result = database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
				}
				else
				{
					result = database.ExecuteNonQuery(dbCommand);
				}
				return result;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// this function is to delete the record of the master policy from Policy Details
		/// </summary>
		/// <param name="transactionManager">The transaction manager wrapper</param>
		/// <returns>Return int</returns>
		public int DeletePolicyDetails(TransactionManager transactionManager)
		{
			// As with CopyPolicyDetails, the return value is the affected-row count from
			// ExecuteNonQuery, not the @Result output.
			try
			{
				int result;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spDeleteMasterPolicyDetails");
				database.AddInParameter(dbCommand, "@MasterPolicyId", DbType.Int32, masterPolicyId);
				database.AddOutParameter(dbCommand, "@Result", DbType.Int32, 4);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
					result = database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
				}
				else
				{
					result = database.ExecuteNonQuery(dbCommand);
				}
				return result;
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}

		/// <summary>
		/// this function is to populate all records by Sold Broker Id from Policy Detail List
		/// </summary>
		/// <param name="transactionManager">The transaction manager wrapper</param>
		/// <returns>Return a datatable</returns>
		public DataTable PopulatePolicyDetailsByBrokerId(TransactionManager transactionManager)
		{
			// sOBBrokerId is sent as @CompanyId, the same parameter name the assured lookup uses.
			// The underwriter filters come from UnderwriterId and UnderwriterReferenceId.
			try
			{
				DataTable dataTable;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulatePolicyDetailsByBrokerId");
				database.AddInParameter(dbCommand, "@CompanyId", DbType.Int32, sOBBrokerId);
				database.AddInParameter(dbCommand, "@UnderwriterId", DbType.Int16, UnderwriterId);
				database.AddInParameter(dbCommand, "@UnderwriterReferenceId", DbType.Int32, UnderwriterReferenceId);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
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
		/// This function is used to bind policy details ID in grid and populate the same.
		/// </summary>
		/// <param name="transactionManager">The transaction manager wrapper</param>
		/// <returns>Returns a Data Table</returns>
		public DataTable PopulatePolicyDetailsByID(TransactionManager transactionManager)
		{
			// The procedure's parameter is named @PolicyMasterId, but its value is the
			// masterPolicyId property.
			try
			{
				DataTable dataTable;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulatePolicyDetailsByID");
				database.AddInParameter(dbCommand, "@PolicyMasterId", DbType.Int32, masterPolicyId);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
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
		/// this function is to populate all records by Assured Id from Policy Detail List
		/// </summary>
		/// <param name="transactionManager">The transaction manager wrapper</param>
		/// <returns>Return a datatable</returns>
		public DataTable PopulatePolicyDetailsByAssuredId(TransactionManager transactionManager)
		{
			// Works like the broker lookup, but sends assuredId as @CompanyId.
			try
			{
				DataTable dataTable;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulatePolicyDetailsByAssuredId");
				database.AddInParameter(dbCommand, "@CompanyId", DbType.Int32, assuredId);
				database.AddInParameter(dbCommand, "@UnderwriterId", DbType.Int16, UnderwriterId);
				database.AddInParameter(dbCommand, "@UnderwriterReferenceId", DbType.Int32, UnderwriterReferenceId);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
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
		public DataTable PopulateConsultantList(TransactionManager transactionManager)
		{
			try
			{
				DataTable dataTable;
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand dbCommand = database.GetStoredProcCommand("spPopulateConsultantList");

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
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
		/// The function is used to Save the Policy Details. 
		/// </summary> 
		/// <param name="transactionManager">The transaction manager wrapper.</param> 
		/// <returns>Return MasterPolicyId</returns>
		public int SaveWebPolicyDetails(TransactionManager transactionManager)
		{
			// This local hides the masterPolicyId property, so the new id is only returned and the
			// instance's masterPolicyId is left unchanged. A result of -1 means the procedure
			// returned no id.
			int masterPolicyId = -1;
			try
			{
				Database database = (transactionManager != null) ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				// Sends a smaller field set than SavePolicyDetails, adding GeneralQuestion and
				// quotationId. It sends no existing @MasterPolicyId input.
				DbCommand dbCommand = database.GetStoredProcCommand("spCreateMasterPolicyDetailsForWeb");

				database.AddInParameter(dbCommand, "@CertificateNo", DbType.String, certificateNo);
				database.AddInParameter(dbCommand, "@SOBTypeId", DbType.Int32, sOBTypeId);
				database.AddInParameter(dbCommand, "@SOBBrokerId", DbType.Int32, sOBBrokerId);
				database.AddInParameter(dbCommand, "@SOBContactId", DbType.Int32, sOBContactId);
				database.AddInParameter(dbCommand, "@SOBForeignBrokerId", DbType.Int32, sOBForeignBrokerId);
				database.AddInParameter(dbCommand, "@ReassuranceTypeId", DbType.Int32, reassuranceTypeId);
				database.AddInParameter(dbCommand, "@PolicyTypeId", DbType.Int32, policyTypeId);
				database.AddInParameter(dbCommand, "@RenewalTypeId", DbType.Int32, renewalTypeId);
				database.AddInParameter(dbCommand, "@InvoiceMethodId", DbType.Int32, invoiceMethodId);
				database.AddInParameter(dbCommand, "@InvoiceCompanyId", DbType.Int32, invoiceCompanyId);
				database.AddInParameter(dbCommand, "@ConsultantId", DbType.Int32, consultantId);
				database.AddInParameter(dbCommand, "@DivisionId", DbType.Int32, divisionId);
				database.AddInParameter(dbCommand, "@GeneralQuestion", DbType.String, this.GeneralQuestion);
				database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, quotationId);

				// There is no @IsExists output here; the created id is itself the result.
				database.AddOutParameter(dbCommand, "@MasterPolicyId", DbType.Int32, 4);

				if (transactionManager != null)
				{
					if (!transactionManager.IsOpen)
						throw new DataException("Transaction must be open before executing a query.");
					database.ExecuteNonQuery(dbCommand, transactionManager.TransactionObject);
				}
				else
				{
					database.ExecuteNonQuery(dbCommand);
				}

				// Example: if @MasterPolicyId comes back as 310, the method returns 310; if it
				// comes back DBNull, the method returns -1.
				if (dbCommand.Parameters["@MasterPolicyId"].Value != null && dbCommand.Parameters["@MasterPolicyId"].Value != System.DBNull.Value)
				{
					masterPolicyId = (int)dbCommand.Parameters["@MasterPolicyId"].Value;
				}
				return masterPolicyId;
			}
			catch (Exception ex)
			{
				// Wrapped with the same message text as SavePolicyDetails, so the message alone
				// does not show which save path failed; the InnerException does.
				string errorMsg = string.Format("Failed to Save Policy Details Details in the database.\nReason: {0}", ex.Message);
				throw new Exception(errorMsg, ex);
			}
		}
		#endregion
	}
}
