/*
 * Carries the answers to a property questionnaire for a quotation, and looks up the property
 * rating through the stored procedure spGetPropertyPremium. The answers include per-category
 * amounts, limits and descriptions, yes/no answers paired with free text, and premium and excess
 * figures. Every property only reads or writes its backing field, so no value is derived or
 * validated here, and totals and sums are not computed from their parts. GetPropertyRating reads
 * inSuredCountryId, venueCountryId, eventTypeId, itemId and policyMasterId from the instance. It
 * runs the procedure inside an open TransactionManager, or on a Database from
 * ProgConstants.HoleInOneDbConnection, and returns the first result table or null.
 */
using System;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using Microsoft.Practices.EnterpriseLibrary.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
	public class PropertyLiabilityQuestion
	{
		//Private Variables 
		private int _propertyLiabilityQuestionId;
		/// <summary>
		/// Links these answers to a quotation; GetPropertyRating does not send it to the procedure.
		/// </summary>
		private int _quotationId;
		/// <summary>
		/// Audio-visual, temporary structure, furnishing and miscellaneous property each have an
		/// amount, a single-article limit and a description. Nothing here checks one against
		/// another, so a limit of 5000 against an amount of 2000 is kept exactly as given.
		/// </summary>
		private decimal _audioVisualAggregate;
		private decimal _audioVisualSingleArticleLimit;

		private string _audioVisualDescription;
		private decimal _temporaryStructure;
		private decimal _temporaryStructureSingleArticleLimit;
		private string _temporaryStructureDescription;

		private decimal _furnishing;
		private decimal _furnishingSingleArticleLimit;
		private string _furnishingDescription;

		private decimal _miscillaneousProperty;
		private decimal _miscillaneousSingleArticleLimit;
		private string _miscillaneousDescription;

		/// <summary>
		/// The flag and basicCashValue are stored independently; clearing the flag leaves any
		/// earlier value in place.
		/// </summary>
		private	bool _isBasicCashValue;
		private decimal _basicCashValue;  

		/// <summary>
		/// Additional cash has an amount and a description but no single-article limit field.
		/// </summary>
		private decimal _additionalCashValue;
		private string _additionalCashDescription;

		/// <summary>
		/// This is separate from totalPropertySumInsuredValue below. Setting one does not change
		/// the other, and neither is summed from the category amounts here.
		/// </summary>
		private decimal _totalPropertySumInsured;

		/// <summary>
		/// Each yes/no answer from here down to isFutureLoss has a matching text field. The text is
		/// kept even when its flag is false, so a reader that ignores the flag can see old text.
		/// </summary>
		private	bool _isExcludedItems;
		private string _excludedItemsInformation;
		
		private	bool _isLossHistroy;
		private string _reasonForLoss;

		private	bool _isInsurerDeclination;
		private string _insurerDeclinationReasonForLoss;

		private bool _isOffence;
		private string _offenceInformation;
		
		private bool _isFutureLoss;
		private string _futureLossInformation;

		/// <summary>
		/// noOfPermittedDays is held apart from numberofActualDays further down, and no comparison
		/// between the two is made here.
		/// </summary>
		private bool _isDeclaration;
		private int _noOfPermittedDays;

		/// <summary>
		/// There are six category premiums and a total. totalPremium is its own field, so changing
		/// a category premium leaves the total as it was.
		/// </summary>
		private decimal _audioVisualPremium;
		private decimal _temporaryStructurePremium;
		private decimal _furnishingPremium;
		private decimal _miscellaniousPremium;
		private decimal _basicCashPremium;
		private decimal _additionalCashPremium;
		private decimal _totalPremium;

		/// <summary>
		/// The excess figures follow the same six categories plus a total, again with no summing
		/// between them.
		/// </summary>
		private decimal _audioVisualExcees;
		private decimal _temporaryStructureExcees;
		private decimal _furnishingExcees;
		private decimal _miscellaniousExcees;
		private decimal _basicCashExcees;
		private decimal _additionalCashExcees;
		private decimal _totalExcees;

		/// <summary>
		/// These are lookup keys for GetPropertyRating; they start at zero, so any key left unset
		/// is passed to spGetPropertyPremium as 0.
		/// </summary>
		int _inSuredCountryId=0;
		int _eventTypeId=0;
		int _venueCountryId=0;
		int _itemId=0;

		/// <summary>
		/// Held apart from totalPremium; nothing here relates the two.
		/// </summary>
		private decimal _finalPremium;

		int _numberofActualDays=0;
		/// <summary>
		/// Sum premiums repeat the six categories and start at zero until set.
		/// </summary>
		decimal _audioVisualSumPremium=0;
		decimal _temporaryStructureSumPremium=0;
		decimal _furnishingSumPremium=0;
		decimal _miscellaniousSumPremium=0;
		decimal _basicCashSumPremium=0;
		decimal _additionalCashSumPremium=0;

		/// <summary>
		/// Single-article values for the same six categories, also zero until set; they are
		/// distinct from the four single-article limits above.
		/// </summary>
		decimal _audioVisualDBSingleArticle = 0;
		decimal _temporaryStructureDBSingleArticle = 0;
		decimal _furnishingDBSingleArticle = 0;
		decimal _miscellaniousDBSingleArticle = 0;
		decimal _basicCashDBSingleArticle = 0;
		decimal _additionalCashDBSingleArticle = 0;
		int _policyMasterId=0;

		decimal totalPropertySumInsuredValue = 0;

		#region Public Properties

		/// <summary>
		/// Each property in this region passes straight through to the field of the same name with
		/// a leading underscore. The exception is TotalPropertySumInsuredValue, whose field has no
		/// underscore.
		/// </summary>
		public int propertyLiabilityQuestionId
		{
			get { return _propertyLiabilityQuestionId; }
			set { _propertyLiabilityQuestionId = value; }
		}

		public int quotationId
		{
			get { return _quotationId; }
			set { _quotationId = value; }
		}
		
		public decimal audioVisualAggregate
		{
			get { return _audioVisualAggregate; }
			set { _audioVisualAggregate = value;}
		}

		public decimal audioVisualSingleArticleLimit
		{
			get { return _audioVisualSingleArticleLimit; }
			set { _audioVisualSingleArticleLimit = value; }
		}

		public string audioVisualDescription
		{
			get { return _audioVisualDescription; }
			set { _audioVisualDescription = value; }
		}

		public decimal temporaryStructure
		{
			get { return _temporaryStructure;}
			set { _temporaryStructure = value;}
		}

		public decimal temporaryStructureSingleArticleLimit
		{
			get { return _temporaryStructureSingleArticleLimit; }
			set { _temporaryStructureSingleArticleLimit = value; }
		}

		public string temporaryStructureDescription
		{
			get { return _temporaryStructureDescription; }
			set { _temporaryStructureDescription = value; }
		}

		public decimal furnishing
		{
			get { return _furnishing; }
			set { _furnishing = value;}
		}

		public decimal furnishingSingleArticleLimit
		{
			get { return _furnishingSingleArticleLimit; }
			set { _furnishingSingleArticleLimit = value; }
		}

		public string furnishingDescription
		{
			get { return _furnishingDescription; }
			set { _furnishingDescription = value; }
		}

		public decimal miscillaneousProperty
		{
			get { return _miscillaneousProperty; }
			set { _miscillaneousProperty = value;}
		}

		public decimal miscillaneousSingleArticleLimit
		{
			get { return _miscillaneousSingleArticleLimit; }
			set { _miscillaneousSingleArticleLimit = value; }
		}


		public string miscillaneousDescription
		{
			get { return _miscillaneousDescription; }
			set { _miscillaneousDescription = value; }
		}

		public bool isBasicCashValue
		{
			get { return _isBasicCashValue; }	
			set { _isBasicCashValue = value; }
		}

		public decimal basicCashValue
		{
			get { return _basicCashValue; }
			set { _basicCashValue = value; }
		}

		public decimal additionalCashValue
		{
			get { return _additionalCashValue; }
			set { _additionalCashValue = value;}
		}

		public string additionalCashDescription
		{
			get { return _additionalCashDescription; }
			set { _additionalCashDescription = value; }            
		}

		/// <summary>
		/// This property is not linked to TotalPropertySumInsuredValue: the two names differ only
		/// in case and suffix, but they back different fields.
		/// </summary>
		public decimal totalPropertySumInsured
		{
			get { return _totalPropertySumInsured; }
			set { _totalPropertySumInsured = value; }               
		}
		
		public bool isExcludedItems
		{
			get { return _isExcludedItems; }	
			set { _isExcludedItems = value; }               
		}
	
		public string excludedItemsInformation
		{
			get { return _excludedItemsInformation; }
			set { _excludedItemsInformation = value; }               
		}

		public bool isLossHistroy
		{
			get { return _isLossHistroy; }
			set { _isLossHistroy = value; }               
		}
			
		public string reasonForLoss
		{
			get { return _reasonForLoss; }
			set { _reasonForLoss = value; }               
		}
	
		public bool isInsurerDeclination
		{
			get {return _isInsurerDeclination; }
			set {_isInsurerDeclination = value; }               
		}

		public string insurerDeclinationReasonForLoss
		{
			get { return _insurerDeclinationReasonForLoss; }
			set { _insurerDeclinationReasonForLoss = value; }               
		}
	
		public bool isOffence
		{
			get { return _isOffence; }
			set { _isOffence = value; }
			          
		}
			
		public string offenceInformation
		{	
			get { return _offenceInformation; }
			set { _offenceInformation = value; }   
		}
			
		public bool isFutureLoss
		{
			get { return _isFutureLoss; }
			set { _isFutureLoss = value; }               
		}

		public string futureLossInformation
		{
			get { return _futureLossInformation; }
			set { _futureLossInformation = value; }               
		}

		public bool isDeclaration
		{
			get { return _isDeclaration; }
			set { _isDeclaration = value; }               
		}
	
		public int noOfPermittedDays
		{
			get {return _noOfPermittedDays; }
			set {_noOfPermittedDays = value; }
		}

		public decimal audioVisualPremium
		{
			get { return _audioVisualPremium; }
			set { _audioVisualPremium = value; }               
		}
	
		public decimal temporaryStructurePremium
		{
			get { return _temporaryStructurePremium; }
			set { _temporaryStructurePremium = value; }               
		}

		public decimal furnishingPremium
		{
			get { return _furnishingPremium; }
			set { _furnishingPremium = value;}
		}

		public decimal miscellaniousPremium
		{
			get { return _miscellaniousPremium; }
			set { _miscellaniousPremium = value; }               
		}

		public decimal basicCashPremium
		{
			get { return _basicCashPremium; }
			set { _basicCashPremium = value; }               
		}

		public decimal additionalCashPremium
		{
			get { return _additionalCashPremium; }
			set { _additionalCashPremium = value; }               
		}
	
		public decimal totalPremium
		{
			get { return _totalPremium; }
			set { _totalPremium = value;}
		}

		public decimal audioVisualExcees
		{
			get { return _audioVisualExcees; }
			set { _audioVisualExcees = value; }               
		}

		public decimal temporaryStructureExcees
		{
			get { return _temporaryStructureExcees; }
			set { _temporaryStructureExcees = value; }               
		}

		public decimal furnishingExcees
		{
			get { return _furnishingExcees; }
			set { _furnishingExcees = value; }               
		}

		public decimal miscellaniousExcees
		{
			get { return _miscellaniousExcees; }
			set { _miscellaniousExcees = value; }               
		}

		public decimal basicCashExcees
		{
			get { return _basicCashExcees; }
			set { _basicCashExcees = value; }               
		}

		public decimal additionalCashExcees
		{
			get { return _additionalCashExcees; }
			set { _additionalCashExcees = value; }               
		}
	
		public decimal totalExcees
		{
			get { return _totalExcees; }
			set { _totalExcees = value;}               
		}

		public int inSuredCountryId
		{
			get { return _inSuredCountryId;}
			set { _inSuredCountryId = value; }
		}

		public int eventTypeId
		{
			get { return _eventTypeId;}
			set { _eventTypeId = value; }
		}

		public int venueCountryId
		{
			get { return _venueCountryId;}
			set { _venueCountryId = value; }
		}

		public int itemId
		{
			get { return _itemId;}
			set { _itemId = value; }
		}

		public decimal finalPremium
		{
			get { return _finalPremium;}
			set { _finalPremium = value;}
		}

		public int numberofActualDays
		{
			get { return _numberofActualDays;}
			set { _numberofActualDays = value;}
		}

		public decimal audioVisualSumPremium
		{
			get { return _audioVisualSumPremium;}
			set { _audioVisualSumPremium = value;}
		}
		public decimal temporaryStructureSumPremium
		{
			get { return _temporaryStructureSumPremium;}
			set { _temporaryStructureSumPremium = value;}
		}
		public decimal furnishingSumPremium
		{
			get { return _furnishingSumPremium;}
			set { _furnishingSumPremium = value;}
		}
		public decimal miscellaniousSumPremium
		{
			get { return _miscellaniousSumPremium;}
			set { _miscellaniousSumPremium = value;}
		}

		public decimal basicCashSumPremium
		{
			get { return _basicCashSumPremium;}
			set { _basicCashSumPremium = value;}
		}

		public decimal additionalCashSumPremium
		{
			get { return _additionalCashSumPremium;}
			set { _additionalCashSumPremium = value;}
		}

		public decimal audioVisualDBSingleArticle
		{
			get { return _audioVisualDBSingleArticle;}
			set { _audioVisualDBSingleArticle = value;}
		}

		public decimal temporaryStructureDBSingleArticle
		{
			get { return _temporaryStructureDBSingleArticle;}
			set { _temporaryStructureDBSingleArticle = value;}
		}

		public decimal furnishingDBSingleArticle
		{
			get { return _furnishingDBSingleArticle;}
			set { _furnishingDBSingleArticle = value;}
		}
		
		public decimal miscellaniousDBSingleArticle
		{
			get { return _miscellaniousDBSingleArticle;}
			set { _miscellaniousDBSingleArticle = value;}
		}

		public decimal basicCashDBSingleArticle
		{
			get { return _basicCashDBSingleArticle;}
			set { _basicCashDBSingleArticle = value;}
		}

		public decimal additionalCashDBSingleArticle
		{
			get { return _additionalCashDBSingleArticle;}
			set { _additionalCashDBSingleArticle = value;}
		}

		public int policyMasterId
		{
			get { return _policyMasterId;}
			set { _policyMasterId = value;}
		}

		public decimal TotalPropertySumInsuredValue
		{
			get { return totalPropertySumInsuredValue;}
			set { totalPropertySumInsuredValue = value;}
		}
		#endregion

		#region Public Functions

		/// <summary>
		/// Runs spGetPropertyPremium with the five lookup keys and returns its first table, or null
		/// when it gives none. The instance's other fields are neither sent nor filled.
		/// </summary>
		public DataTable GetPropertyRating(TransactionManager transactionManager)
		{
			DbConnection conn = null;
			DataTable resultDt = null;

			try
			{
				// Reusing the transaction manager's Database lets the command take part in its
				// transaction; without a manager, a Database is created from the configured
				// connection name.
				Database readDb=(transactionManager!=null)? transactionManager.Database:DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
				DbCommand readDbCmd = readDb.GetStoredProcCommand("spGetPropertyPremium");


				readDb.AddInParameter(readDbCmd, "@inSuredCountryId", DbType.Int32, this.inSuredCountryId);
				readDb.AddInParameter(readDbCmd, "@venueCountryId", DbType.Int32, this.venueCountryId);
				readDb.AddInParameter(readDbCmd,"@eventTypeId",DbType.Int32, this.eventTypeId);
				// Parameter names have to match those declared by spGetPropertyPremium, since
				// stored procedure parameters are matched by name.
				readDb.AddInParameter(readDbCmd,"@itemId",DbType.Int32,this.itemId);
				readDb.AddInParameter(readDbCmd,"@policyMasterId",DbType.Int32, policyMasterId);

				if (transactionManager!=null)
				{
					// A transaction manager that is not open is refused with a DataException
					// before anything runs.
					if(!transactionManager.IsOpen)
					{
						throw (new DataException("Transaction must be open before executing a query."));
					}
					
					// The procedure runs once to count tables and, if there are any, a second time
					// to take Tables[0], so each successful call executes it twice. A first run
					// with no tables leaves resultDt null.
					if(readDb.ExecuteDataSet(readDbCmd, transactionManager.TransactionObject).Tables.Count>0)
					{
						resultDt = readDb.ExecuteDataSet(readDbCmd, transactionManager.TransactionObject).Tables[0];
					}
				}
				else
				{
					// The same two-run pattern, outside any transaction.
					if(readDb.ExecuteDataSet(readDbCmd).Tables.Count>0)
					{
						resultDt = readDb.ExecuteDataSet(readDbCmd).Tables[0];
					}
				}
				
				// Callers must handle null here; it means the procedure returned no result set.
				return resultDt;
				
			}
			catch(Exception ex)
			{
				// Any failure in creating the Database or running the procedure reaches the caller
				// as an exception.
				throw ex;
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
		#endregion
	}
}
