namespace HoleInOneCommon.DataObjects.PaymentGateway
{
    /// <summary>
    /// The customer's sign delivery address and contact, given at payment. Saved by
    /// QuestionTransaction.SignDeliveryDetails and UpdateSignDeliveryDetails.
    /// </summary>
    public class PaymentCustomer
    {
        public string CompanyName { get; set; }
        public string Address1 { get; set; }
        public string Address2 { get; set; }
        public string Address3 { get; set; }
        public string City { get; set; }
        public string County { get; set; }
        public string PostCode { get; set; }
        public int CountryId { get; set; }
        public string otherSignCountry { get; set; }
        public int InsuredBusinessType { get; set; }
        public int InsuredFSAStatus { get; set; }
        public string contactName { get; set; }
        public string contactTelephone { get; set; }
    }
}
