/*
 * Gathers one year's description answers, the beneficiary, the authority and the reporting period
 * into one object of settable properties. It only carries data: nothing here computes, converts or
 * checks a value.
 */
using System;

namespace Raltalin.Dto
{
    /// <summary>
    /// The answers of the year description. Yes/no questions are bools; a chosen option of a multiple-choice
    /// question holds "X".
    /// </summary>
    public class YearDescriptionDto
    {
        public bool ArvodeBegaranEkonomi { get; set; }
        public bool ArvodePersonligOmvard { get; set; }
        public bool Assistent { get; set; }
        public bool AvtalBoendeEkonomi { get; set; }
        public bool Hemforsakring { get; set; }
        public bool Hemtjanst { get; set; }
        public bool LSS { get; set; }
        public bool SoktBostadsbidrag { get; set; }
        public bool SoktForsorjningsstod { get; set; }
        public bool VistelseUtanfor { get; set; }
        public bool KostnadsersattningBegares { get; set; }
        /// <summary>
        /// The phone, pension, visit and sum fields are free text. Nothing checks their format, or
        /// that KostnadsersattningSumma holds a number.
        /// </summary>
        public string PhoneBeneficiary { get; set; }
        public string PhoneDependants { get; set; }
        public string PhoneOther { get; set; }
        public string BottHosAnnanVem { get; set; }
        public string PensionMe { get; set; }
        public string PensionBenificiary { get; set; }
        public string PensionOther { get; set; }
        public string PensionOtherWho { get; set; }
        public string PocketMoneyVisit { get; set; }
        public string PocketMoneyAccount { get; set; }
        public string BottIHem { get; set; }
        public string BottGrupp { get; set; }
        public string BottHosAnnan { get; set; }
        public string Visit1 { get; set; }
        public string Visit2 { get; set; }
        public string Visit3 { get; set; }
        public string Visit4 { get; set; }
        public string KostnadsersattningSumma { get; set; }
        public string VistelseUtanforVart { get; set; }
        /// <summary>
        /// Benificiary and Authority are references that start as null, so a reader must set or
        /// test them before reading their fields.
        /// </summary>
        public BenificiaryDto Benificiary { get; set; }
        public AuthorityDto Authority { get; set; }
        /// <summary>
        /// An unset DateTime holds DateTime.MinValue, and nothing here checks that PeriodStart
        /// comes before PeriodEnd.
        /// </summary>
        public DateTime PeriodStart { get; set; }
        public DateTime PeriodEnd { get; set; }
    }
}
