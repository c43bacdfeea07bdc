/*
 * Holds the lookup keys and rating figures for a prize HNO liability, and fetches its rating by
 * running the stored procedure spGetPrizeHNOPremium. Callers set inSuredCountryId, venueCountryId,
 * eventTypeId, MainHoleLength and policyMasterId first, because GetPrizeHNORating reads exactly
 * those five values from the instance and passes them as Int32 parameters. The query runs inside
 * the caller's open TransactionManager, or, when none is given, on a Database built from
 * ProgConstants.HoleInOneDbConnection. The result comes back as a DataSet and is not copied into
 * the other fields.
 */
using System;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data;      // needed for DataSet and DataView
using System.Data.Common;       // needed for DbConnection and DbTransaction
using System.Data.SqlClient;
using System.Data.SqlTypes;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
	public class PrizeHNOLiability
	{
		//Variable Declaration
		int prizeHNOLiabilityId;
		/// <summary>
		/// Stored apart from mainHoleLength; GetPrizeHNORating sends MainHoleLength to the
		/// procedure, not this id.
		/// </summary>
		int mainHoleLengthId;
		/// <summary>
		/// GetPrizeHNORating neither reads nor fills this field or the three multiples below; they
		/// change only through their properties.
		/// </summary>
		decimal ratingPerShot;
		decimal multipleForAmateurs;
		decimal multipleForClubProfessionals;
		decimal multipleForTourProfessionals;

		int _inSuredCountryId = 0;
		int _eventTypeId = 0;
		int _venueCountryId = 0;
		int _policyMasterId = 0;
		int mainHoleLength = 0;

		//Property Declaration
		/// <summary>
		/// Property For Prize HNO Liability Id
		/// </summary>
		public int PrizeHNOLiabilityId
		{
			get { return prizeHNOLiabilityId; }
			set { prizeHNOLiabilityId = value;}
		}

		/// <summary>
		/// Property for Main Hole Length
		/// </summary>
		public int MainHoleLengthId
		{
			get { return mainHoleLengthId; }
			set { mainHoleLengthId = value;}
		}

		/// <summary>
		/// Property for Rating Per Shot
		/// </summary>
		public decimal RatingPerShot
		{
			get { return ratingPerShot; }
			set { ratingPerShot = value;}
		}

		/// <summary>
		/// Property for Multiple For Amateurs
		/// </summary>
		public decimal MultipleForAmateurs
		{	
			get { return multipleForAmateurs; }
			set { multipleForAmateurs = value;}
		}

		/// <summary>
		/// Property for Multiple For Club Professionals
		/// </summary>
		public decimal MultipleForClubProfessionals
		{
			get { return multipleForClubProfessionals; }
			set { multipleForClubProfessionals = value;}
		}

		/// <summary>
		/// Property  for Multiple For Tour Professionals
		/// </summary>
		public decimal MultipleForTourProfessionals
		{
			get { return multipleForTourProfessionals; }
			set { multipleForTourProfessionals = value;}
		}

		public int inSuredCountryId
		{
			get { return _inSuredCountryId; }
			set { _inSuredCountryId = value;}
		}

		public int eventTypeId
		{
			get { return _eventTypeId; }
			set { _eventTypeId = value;}
		}

		public int venueCountryId
		{
			get { return _venueCountryId; }
			set { _venueCountryId = value;}
		}

		public int policyMasterId
		{
			get { return _policyMasterId; }
			set { _policyMasterId = value;}
		}

		public int MainHoleLength
		{
			get { return mainHoleLength; }
			set { mainHoleLength = value;}
		}
		

		//Function For Rating PrizeHNO
		/// <summary>
		/// Function to Rating PrizeHNO
		/// </summary>
		public DataSet GetPrizeHNORating(TransactionManager transactionManager)
		{
			DbConnection conn = null;
			DataSet resultDs = new DataSet();
			DataSet resultGrid=null;

			try
			{
				// With a transaction manager, the command runs on that manager's Database so it
				// can take part in its transaction; otherwise a new Database is created from the
				// configured connection name.
				Database readDb=(transactionManager!=null)? transactionManager.Database:DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand readDbCmd = readDb.GetStoredProcCommand("spGetPrizeHNOPremium");


				readDb.AddInParameter(readDbCmd, "@inSuredCountryId", DbType.Int32, this.inSuredCountryId);
				readDb.AddInParameter(readDbCmd, "@venueCountryId", DbType.Int32, this.venueCountryId);
				readDb.AddInParameter(readDbCmd, "@eventTypeId", DbType.Int32, this.eventTypeId);
				readDb.AddInParameter(readDbCmd,"@mainHoleLength", DbType.Int32, this.MainHoleLength);
				readDb.AddInParameter(readDbCmd,"@policyMasterId",DbType.Int32, policyMasterId);
				
				if (transactionManager!=null)
				{
					// A transaction manager that is not open is rejected with a DataException
					// before the procedure runs.
					if(!transactionManager.IsOpen)
					{
						throw (new DataException("Transaction must be open before executing a query."));
					}
				
					// This first run only checks that the procedure yields at least one table; the
					// DataSet actually returned comes from the second run below, so the procedure
					// executes twice per call.
					resultDs = readDb.ExecuteDataSet(readDbCmd, transactionManager.TransactionObject);

					if(resultDs!=null && resultDs.Tables.Count>0)
					{
						resultGrid = readDb.ExecuteDataSet(readDbCmd, transactionManager.TransactionObject);
					}
				}
				else
				{

					resultDs = readDb.ExecuteDataSet(readDbCmd);

					if(resultDs!=null && resultDs.Tables.Count>0)
					{
						resultGrid = readDb.ExecuteDataSet(readDbCmd);
					}
				}
				
				// This is null when the first run gave a null DataSet or one with no tables.
				return resultGrid;
				

			}
			finally
			{
				if(conn != null) 
				{
					conn.Close();
					conn = null;
				}	
			
			}
		
		}

	}
}
