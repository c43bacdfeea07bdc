namespace HoleInOneCommon.DataObjects
{
    /// <summary>
    /// The employer liability answers of one quotation and their premium. Saved by
    /// QuestionTransaction.SaveEmployerLiabilityDetails and with the quote summary.
    /// </summary>
    public class EmployerLiabilityQuestion
    {
        public int quotationId { get; set; }
        public int liabilityLevelId { get; set; }
        public string sumInsured { get; set; }
        public int numberOfEmployee { get; set; }
        public int numberOfPaidEmployee { get; set; }
        public decimal excessPremium { get; set; }
        public decimal premium { get; set; }
    }
}
