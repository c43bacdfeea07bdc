namespace HoleInOneCommon.DataObjects
{
    /// <summary>
    /// The general answers of one quotation: who is insured and how to reach them. Saved by
    /// QuestionTransaction.SaveGeneralDetails and UpdateGeneralDetails.
    /// </summary>
    public class GeneralQuestion
    {
        public int quotationId { get; set; }
        public string userType { get; set; }
        public int advertiseLinkId { get; set; }
        public string affiliateCode { get; set; }
        public string insuredCompany { get; set; }
        public string insuredAddress1 { get; set; }
        public string insuredAddress2 { get; set; }
        public string insuredAddress3 { get; set; }
        public string insuredCity { get; set; }
        public string insuredCounty { get; set; }
        public string insuredPostcode { get; set; }
        public int insuredCountryId { get; set; }
        public string otherInsuredCountry { get; set; }
        public string firstName { get; set; }
        public string lastName { get; set; }
        public string telephone { get; set; }
        public string email { get; set; }
    }
}
