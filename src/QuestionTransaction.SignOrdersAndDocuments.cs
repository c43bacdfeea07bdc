/*
 * Holds the data-access methods of QuestionTransaction for upgrade sign orders, quotation
 * documents, outbound email records and document paths, along with a pair of string encryption
 * helpers. Most database methods share one pattern. They take the Database from a
 * TransactionManager when one is given, or else create one from the HoleInOne connection name.
 * They then build a stored procedure command from instance fields such as quotationId or
 * quotationNo and run it, inside the manager's transaction when one is supplied. Read methods
 * return either the first result table or the whole DataSet. Encrypt and Decrypt are inverses
 * because they derive the same key and IV.
 */
using System;
using System.Data.Common;
using Microsoft.Practices.EnterpriseLibrary.Data;
using System.Data.SqlClient;
using System.Data;
using HoleInOneCommon.Utils;

namespace HoleInOneCommon.DataObjects
{
    public partial class QuestionTransaction
    {


        /// <summary>
        /// Writes this quotation's upgrade sign order fields through spUpdateUpgradeSignOrder,
        /// keyed by quotationId; nothing is returned, and any result set the procedure produces is
        /// discarded.
        /// </summary>
        public void UpdateUpgradeSignOrder(TransactionManager transactionManager)
        {
            try
            {
                // With a transaction manager, the command uses that manager's Database so it can
                // join the open transaction; without one, a database is created from the
                // configured connection name and the call runs by itself.
                Database database =transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spUpdateUpgradeSignOrder");
                database.AddInParameter(dbCommand, "@QuotationId", DbType.Int32, this.quotationId);
                database.AddInParameter(dbCommand, "@PrizeDescription", DbType.String, this.UpgradeSignPrizeDescription);
                database.AddInParameter(dbCommand, "@SponsorsName", DbType.String, this.UpgradeSignSponsorsName);
                database.AddInParameter(dbCommand, "@SponsorsImagePath", DbType.String, this.UpgradeSignSponsorsImagesPath);
                database.AddInParameter(dbCommand, "@SponsorsLogoFileName", DbType.String, this.UpgradeSignSponsorsLogoFileName);
                database.AddInParameter(dbCommand, "@SponsorsImageFileName", DbType.String, this.UpgradeSignSponsorsImageFileName);
                database.AddInParameter(dbCommand, "@IsUpgradeSignPack", DbType.Boolean, this.IsUpgradeSignPack);
                // All eight parameter values are read from the instance here, so the caller must
                // set quotationId and the UpgradeSign properties before calling.
                database.AddInParameter(dbCommand, "@CreatedDate", DbType.DateTime, this.UpgradeSignCreatedDate);

                if (transactionManager != null)
                {
                    // A closed transaction is rejected before anything executes; the DataException
                    // is then caught below and rethrown wrapped, like any other failure.
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    // ExecuteDataSet serves only as an executor here; the DataSet it returns is
                    // not kept.
                    database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject);
                }
                else
                {
                    database.ExecuteDataSet(dbCommand);
                }


            }
            catch (Exception e)
            {
                // Every failure, including the closed-transaction check, leaves as a plain
                // Exception whose message appends the inner message, while InnerException keeps
                // the original for callers that need its type.
                string message =
                    String.Format("Failed to Update upgrade sign order details.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }
        /// <summary>
        /// Encrypts text with AES and returns Base64 text; Decrypt can reverse it only because both
        /// methods derive the key and IV from the same passphrase and salt, in the same order.
        /// </summary>
        public string Encrypt(string clearText)
        {
            string EncryptionKey = "<encryption-key>";
            // Encoding.Unicode yields UTF-16, two bytes for each ordinary character, so "ab"
            // becomes 4 bytes; Decrypt must decode with this same encoding.
            byte[] clearBytes = System.Text.Encoding.Unicode.GetBytes(clearText);
            using (System.Security.Cryptography.Aes encryptor = System.Security.Cryptography.Aes.Create())
            {
                // Key and IV both come from one derived byte stream: the first 32 bytes become the
                // 256-bit key and the next 16 the IV, so swapping these calls or changing a length
                // would give values Decrypt no longer matches.
                System.Security.Cryptography.Rfc2898DeriveBytes pdb = new System.Security.Cryptography.Rfc2898DeriveBytes(EncryptionKey, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    // In Write mode the CryptoStream encrypts bytes as they are written and passes
                    // the ciphertext into ms.
                    using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, encryptor.CreateEncryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        cs.Write(clearBytes, 0, clearBytes.Length);
                        // Closing flushes the final padded block into ms; calling ms.ToArray()
                        // before this would drop it. With the default PKCS7 padding, the 4 bytes
                        // of "ab" fill one 16-byte block, which Base64 turns into 24 characters.
                        cs.Close();
                    }
                    // The parameter is reused to hold the Base64 result.
                    clearText = Convert.ToBase64String(ms.ToArray());
                }
            }
            return clearText;
        }
        /// <summary>
        /// Takes Base64 text produced by Encrypt and returns the original string; it has no catch,
        /// so invalid Base64 raises FormatException, a padding mismatch raises a
        /// CryptographicException, and a null argument fails at Replace.
        /// </summary>
        public string Decrypt(string cipherText)
        {
            string EncryptionKey = "<encryption-key>";
            // Each space is turned back into '+'; Base64 has no space character, so a space can
            // only be a '+' altered on the way, as URL form decoding does.
            cipherText = cipherText.Replace(" ", "+");
            byte[] cipherBytes = Convert.FromBase64String(cipherText);
            using (System.Security.Cryptography.Aes encryptor = System.Security.Cryptography.Aes.Create())
            {
                // Must stay identical to Encrypt's derivation, including the 32-then-16 byte
                // order, or the key and IV will differ.
                System.Security.Cryptography.Rfc2898DeriveBytes pdb = new System.Security.Cryptography.Rfc2898DeriveBytes(EncryptionKey, new byte[] { 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00, 0x00 });
                encryptor.Key = pdb.GetBytes(32);
                encryptor.IV = pdb.GetBytes(16);
                using (System.IO.MemoryStream ms = new System.IO.MemoryStream())
                {
                    // A decryptor in Write mode leaves the recovered plaintext bytes in ms.
                    using (System.Security.Cryptography.CryptoStream cs = new System.Security.Cryptography.CryptoStream(ms, encryptor.CreateDecryptor(), System.Security.Cryptography.CryptoStreamMode.Write))
                    {
                        cs.Write(cipherBytes, 0, cipherBytes.Length);
                        // Closing processes the final block and strips its padding; a wrong key or
                        // altered text usually shows up here as a padding error.
                        cs.Close();
                    }
                    // UTF-16 decoding mirrors the encoding used in Encrypt.
                    cipherText = System.Text.Encoding.Unicode.GetString(ms.ToArray());
                }
            }
            return cipherText;
        }

        /// <summary>
        /// Runs spGetGeneratedQuotation with no parameters and returns its first result table; it
        /// uses no instance fields and accepts no transaction manager, so it always works on a
        /// database created from the connection name.
        /// </summary>
        public DataTable getGeneratedQuotationDetails()
        {
            TransactionManager transactionManager = null;
            DataTable dataTable = null;
            try
            {
                Database database = DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spGetGeneratedQuotation");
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
                    // Tables[0] throws if the procedure returns no result set; that error is
                    // wrapped by the catch below, like any other.
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }

                return dataTable;

            }
            catch (Exception e)
            {
                string message =
                    String.Format("Failed to load view quote details from database.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Reads the upgrade sign details for quotationId through spGetUpgradeSignDetails and
        /// returns the first result table; a select that matches no rows gives an empty table, not
        /// null.
        /// </summary>
        public DataTable getUpgradeSignOrderDetails(TransactionManager transactionManager)
        {
            DataTable dataTable = null;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spGetUpgradeSignDetails");
                database.AddInParameter(dbCommand,
                                        "@QuotationId",
                                        DbType.Int32,
                                        quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
#pragma warning disable CS0618 // Type or member is obsolete
                    // Running inside the caller's transaction lets this read see rows written
                    // earlier in the same transaction, for example by UpdateUpgradeSignOrder
                    // before commit.
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
#pragma warning restore CS0618 // Type or member is obsolete
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dataTable;
            }
            catch (Exception e)
            {
                string message =
                    String.Format("Failed to load Upgrade Sign Order details from database.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Unlike most methods here, this one is keyed by the quotationNo string rather than
        /// quotationId, and it returns the whole DataSet so the caller can read every result set
        /// the procedure produces.
        /// </summary>
        public DataSet getQuotationDetailsForQuoteEmailDocument(TransactionManager transactionManager)
        {
            // This empty DataSet is always replaced by the execution result; on failure the method
            // throws, so the empty set is never returned.
            var ds = new DataSet();
            try
            {
                var db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var cmd = db.GetStoredProcCommand("spGetQuotationDetailsForQuoteEmailDocument");

                db.AddInParameter(cmd, "@QuotationNo", DbType.String, this.quotationNo);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    ds = db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
                }
                else
                {
                    ds = db.ExecuteDataSet(cmd);
                }

                return ds;
            }
            catch (Exception e)
            {
                string message =
                    String.Format("Failed to load Quotation details from database.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Same shape as the quote email method, but keyed by quotationId and calling
        /// spGetQuotationDetailsForCertificate; every table the procedure returns is passed back.
        /// </summary>
        public DataSet getQuotationDetailsForCertificate(TransactionManager transactionManager)
        {
            var ds = new DataSet();
            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand cmd = db.GetStoredProcCommand("spGetQuotationDetailsForCertificate");
                db.AddInParameter(cmd,
                                  "@QuotationId",
                                  DbType.Int32,
                                  quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    ds = db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
                }
                else
                {
                    ds = db.ExecuteDataSet(cmd);
                }

                return ds;
            }
            catch (Exception e)
            {
                // This message text is shared with the quote email and sign order methods, so only
                // the InnerException tells which procedure failed.
                string message =
                    String.Format("Failed to load Quotation details from database.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Calls spGetQuotationDetailsForSignOrder for quotationId and returns the full DataSet; it
        /// follows the same transaction and error rules as the certificate method.
        /// </summary>
        public DataSet getQuotationDetailsForSignOrderDetails(TransactionManager transactionManager)
        {
            var ds = new DataSet();
            try
            {
                Database db = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand cmd = db.GetStoredProcCommand("spGetQuotationDetailsForSignOrder");
                db.AddInParameter(cmd,
                                  "@QuotationId",
                                  DbType.Int32,
                                  quotationId);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    ds = db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
                }
                else
                {
                    ds = db.ExecuteDataSet(cmd);
                }

                return ds;
            }
            catch (Exception e)
            {
                string message =
                    String.Format("Failed to load Quotation details from database.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Passes the outbound email details for quotationId to spSaveSendEmailDetails; it accepts
        /// no transaction manager and returns nothing.
        /// </summary>
        public void SaveOutboundEmailDetails()
        {
            TransactionManager transactionManager = null;
            try
            {
                var db = Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var cmd = db.GetStoredProcCommand("spSaveSendEmailDetails");
                db.AddInParameter(cmd, "@QuotationId", DbType.Int32, quotationId);

                // These values come from the SE-prefixed properties, which the caller must set
                // first; EventDate is sent as a DateTime and the rest as strings.
                db.AddInParameter(cmd, "FirstName", DbType.String, this.SEFirstName);
                db.AddInParameter(cmd, "LastName", DbType.String, this.SELastName);
                db.AddInParameter(cmd, "EmailTo", DbType.String, this.SEEmailTo);
                db.AddInParameter(cmd, "EventDate", DbType.DateTime, this.SEEventDate);
                db.AddInParameter(cmd, "EmailFrom", DbType.String, this.SEEmailFrom);
                db.AddInParameter(cmd, "EmailSubject", DbType.String, this.SEEmailSubject);
                db.AddInParameter(cmd, "EmailCC", DbType.String, this.SEEmailCC);

                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
                    db.ExecuteDataSet(cmd, transactionManager.TransactionObject);
                }
                else
                {
                    db.ExecuteDataSet(cmd);
                }
            }
            catch (Exception e)
            {
                // Failures are wrapped with a save-specific message, and the original exception is
                // kept as InnerException.
                string message =
                    String.Format("Failed to Save Send Email details.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Returns the first table from spGetSignOrderDetails for quotationId, inside the caller's
        /// transaction when one is given.
        /// </summary>
        public DataTable signOrderDetails(TransactionManager transactionManager)
        {
            DataTable dataTable = null;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spGetSignOrderDetails");
                database.AddInParameter(dbCommand,
                                        "@QuotationId",
                                        DbType.Int32,
                                        quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
#pragma warning disable CS0618 // Type or member is obsolete
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
#pragma warning restore CS0618 // Type or member is obsolete
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dataTable;
            }
            catch (Exception e)
            {
                string message =
                    String.Format("Failed to load Sign Order details from database.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Returns the first table from spGetMainHoleDetails for quotationId, following the same
        /// transaction check and wrapping as the other readers.
        /// </summary>
        public DataTable GetMainHole(TransactionManager transactionManager)
        {
            DataTable dataTable = null;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spGetMainHoleDetails");
                database.AddInParameter(dbCommand,
                                        "@QuotationId",
                                        DbType.Int32,
                                        quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
#pragma warning disable CS0618 // Type or member is obsolete
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
#pragma warning restore CS0618 // Type or member is obsolete
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dataTable;
            }
            catch (Exception e)
            {
                string message =
                    String.Format("Failed to load Main Hole from database.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Unlike the quotation readers, this one is keyed by three instance fields:
        /// insuredCountryId, venueCountryId and policyMasterId. All three must be set before
        /// calling; the first result table is returned.
        /// </summary>
        public DataTable getDocumentLibraryPath(TransactionManager transactionManager)
        {
            DataTable dataTable = null;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spGetDocumentsPath");
                database.AddInParameter(dbCommand,
                                        "@inSuredCountryId",
                                        DbType.Int32,
                                        insuredCountryId);
                // The parameters are sent as Int32, in the order the procedure declares them.
                database.AddInParameter(dbCommand, "@venueCountryId", DbType.Int32, venueCountryId);
                database.AddInParameter(dbCommand, "@policyMasterId", DbType.Int32, policyMasterId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
#pragma warning disable CS0618 // Type or member is obsolete
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
#pragma warning restore CS0618 // Type or member is obsolete
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dataTable;
            }
            catch (Exception e)
            {
                string message =
                    String.Format("Failed to load document library data from database.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        /// <summary>
        /// Returns the first table from spGetSummaryDetails for quotationId.
        /// </summary>
        public DataTable getSummaryDetails(TransactionManager transactionManager)
        {
            DataTable dataTable = null;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spGetSummaryDetails");
                database.AddInParameter(dbCommand,
                                        "@QuotationId",
                                        DbType.Int32,
                                        quotationId);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
#pragma warning disable CS0618 // Type or member is obsolete
                    dataTable = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
#pragma warning restore CS0618 // Type or member is obsolete
                }
                else
                {
                    dataTable = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return dataTable;
            }
            catch (Exception e)
            {
                string message =
                    String.Format("Failed to load summary details from database.\nReason: {0}", e.Message);

                throw new Exception(message, e);
            }
        }

        public DataTable PopulateQuotationDetailsForUnderwriter(TransactionManager transactionManager)
        {
            DbConnection conn = null;
            try
            {
                var db = transactionManager != null ? transactionManager.Database : Microsoft.Practices.EnterpriseLibrary.Data.DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                var cmd = db.GetStoredProcCommand("spPopulateQuotationForForUnderwriter");
                db.AddInParameter(cmd, "@IsLiveQuotes", DbType.Int32, 1);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
#pragma warning disable CS0618 // Type or member is obsolete
                    // The table is returned straight from the branch, so no local result variable
                    // is needed.
                    return db.ExecuteDataSet(cmd, transactionManager.TransactionObject).Tables[0];
#pragma warning restore CS0618 // Type or member is obsolete

                }
                else
                {
                    return db.ExecuteDataSet(cmd).Tables[0];
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
            finally
            {
                if (conn != null)
                {
                    conn.Close();
                    conn = null;
                }
            }
        }

        /// <summary>
        /// Looks up policy details by the quotationNo string through spPopulatePolicyDetailsById.
        /// It returns null when the procedure yields no result set and otherwise returns the first
        /// table.
        /// </summary>
        public DataTable PopulatePolicyDetailsByQuotationId(TransactionManager transactionManager)
        {
            DataTable policyDetails = null;
            try
            {
                Database database = transactionManager != null ? transactionManager.Database : DatabaseFactory.CreateDatabase(ProgConstants.HoleInOneDbConnection);
                DbCommand dbCommand = database.GetStoredProcCommand("spPopulatePolicyDetailsById");
                database.AddInParameter(dbCommand, "@QuotationNo", DbType.String, this.quotationNo);
                if (transactionManager != null)
                {
                    if (!transactionManager.IsOpen)
                    {
                        throw new DataException("Transaction must be open before executing a query.");
                    }
#pragma warning disable CS0618 // Type or member is obsolete
                    // The procedure runs twice on each call: the first run only counts tables, and
                    // the table returned comes from the second run, so it shows the data as of
                    // that second execution.
                    if (database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables.Count > 0) policyDetails = database.ExecuteDataSet(dbCommand, transactionManager.TransactionObject).Tables[0];
#pragma warning restore CS0618 // Type or member is obsolete
                }
                else
                {
                    // The same two-run pattern applies outside a transaction, with each run using
                    // its own connection from the database object.
                    if (database.ExecuteDataSet(dbCommand).Tables.Count > 0) policyDetails = database.ExecuteDataSet(dbCommand).Tables[0];
                }
                return policyDetails;
            }
            catch (Exception ex)
            {
                // Exceptions leave here without an added message, as in the underwriter method.
                throw ex;
            }
        }
    }
}
