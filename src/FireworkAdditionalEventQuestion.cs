/*
 * Holds one firework quotation's additional event answers, keyed by QuotationId, as plain settable
 * properties with no logic. Most answers are bool flags. SeatingCapacity, TxtPeriod,
 * FireworkCompanyName and InsurancIndemnityLimit are strings, so any number in them is neither
 * checked nor parsed here.
 */
namespace HoleInOneCommon.DataObjects
{
    /// <summary>
    /// The additional event answers of one firework quotation. Saved by
    /// QuestionTransaction.SaveFireworkAdditionalEventDetails.
    /// </summary>
    public class FireworkAdditionalEventQuestion
    {
        public int QuotationId { get; set; }
        /// <summary>
        /// Unlike the flags around it, this and Is3rdPartySuppliers are ints, so they carry a
        /// chosen value rather than a yes or no.
        /// </summary>
        public int DdlThirdPartyFirewall { get; set; }
        public bool IsPublicLiabilityInsurance { get; set; }
        public string FireworkCompanyName { get; set; }
        public string InsurancIndemnityLimit { get; set; }
        public bool IsDisplayLast2Years { get; set; }
        public bool IsPubliLast5Years { get; set; }
        public bool IsFireClaim { get; set; }
        public bool IsHSEAgreed { get; set; }
        public bool IsFireworkCategory3 { get; set; }
        public bool IsSafetyStandard { get; set; }
        public bool IsRiskAssessment { get; set; }
        public bool IsBouncyCastles { get; set; }
        public bool IsFairground { get; set; }
        public bool IsMotorised { get; set; }
        public bool IsMotorisedStaticActivity { get; set; }
        public bool IsGrandstands { get; set; }
        public string SeatingCapacity { get; set; }
        public bool IsInspected { get; set; }
        public int Is3rdPartySuppliers { get; set; }
        public bool IsUnknownEvent { get; set; }
        public bool IsCelebrityEvent { get; set; }
        public string TxtPeriod { get; set; }
        public bool IsBonfireEvent { get; set; }
    }
}
