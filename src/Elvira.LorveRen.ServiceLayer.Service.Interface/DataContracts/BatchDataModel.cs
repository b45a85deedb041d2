/*
 * Holds one batch record as a plain property bag with no behaviour: text and integer identifiers,
 * customer and article names, an order date, two allowance code/name pairs and a long run of
 * optional decimal values that callers read and write directly.
 */
using System;

namespace Elvira.LorveRen.ServiceLayer.Service.Interface.DataContracts
{
    public class BatchDataModel
    {
        /// <summary>
        /// An unset Id stays 0, so a new instance cannot be told apart from a record whose id is 0
        /// by this value alone.
        /// </summary>
        public int Id { get; set; }

        public string BatchNumber { get; set; }

        public string BatchCode { get; set; }

        /// <summary>
        /// OpticianReference is an int, while Reference below is a string; nothing in this class
        /// links the two.
        /// </summary>
        public int OpticianReference { get; set; }

        public string CustomerName { get; set; }

        public string Reference { get; set; }

        public string ArticleNumber { get; set; }

        public string ArticleName { get; set; }

        public string MaterialColorCode { get; set; }

        public string MaterialColorName { get; set; }

        /// <summary>
        /// OrderDate is not nullable, so it reads as DateTime.MinValue until assigned.
        /// </summary>
        public DateTime OrderDate { get; set; }

        public string AllowanceCode { get; set; }

        /// <summary>
        /// The second code/name pair sits beside the first with no rule in this class that a code
        /// must match its name.
        /// </summary>
        public string AllowanceCode2 { get; set; }

        public string AllowanceName { get; set; }

        public string AllowanceName2 { get; set; }

        /// <summary>
        /// Like Id, SalesOrderNumber defaults to 0 when never set.
        /// </summary>
        public int SalesOrderNumber { get; set; }

        /// <summary>
        /// From here through Type every value is decimal?, so null means no value was supplied and
        /// stays distinct from an explicit 0.
        /// </summary>
        public decimal? Pow { get; set; }

        public decimal? Add { get; set; }

        public decimal? Prof { get; set; }

        public decimal? Cyl { get; set; }

        public decimal? As { get; set; }

        public decimal? Rad1 { get; set; }

        public decimal? Rad2 { get; set; }

        public decimal? Rc { get; set; }

        public decimal? Ac { get; set; }

        public decimal? E1 { get; set; }

        public decimal? Rc2 { get; set; }

        public decimal? Ac2 { get; set; }

        public decimal? E2 { get; set; }

        public decimal? Diam { get; set; }

        public decimal? Trun { get; set; }

        public decimal? Stab { get; set; }

        public decimal? Pris { get; set; }

        public decimal? Oz { get; set; }

        public decimal? Ver { get; set; }

        public decimal? BcrAdd { get; set; }

        public decimal? Seg { get; set; }

        public decimal? Perifa { get; set; }

        public decimal? Perifa2 { get; set; }

        public decimal? EInf { get; set; }

        public decimal? E2Inf { get; set; }

        public decimal? Sag { get; set; }

        public decimal? Tori { get; set; }

        public decimal? Zf { get; set; }

        public decimal? Lf { get; set; }

        public decimal? SclRad1 { get; set; }

        public decimal? SclRad2 { get; set; }

        public decimal? Sagmw { get; set; }

        public decimal? Exc { get; set; }

        public decimal? Exch { get; set; }

        public decimal? Excv { get; set; }

        /// <summary>
        /// Type is numeric, separate from the string ProductType below.
        /// </summary>
        public decimal? Type { get; set; }

        public string ProductType { get; set; }
    }
}
