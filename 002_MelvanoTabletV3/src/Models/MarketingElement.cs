/*
 * Holds one marketing element: name, type, price, start and end dates, status text, photography
 * pack size, JudoCode and description.
 */
using System;

namespace Melvano.TabletV3.Models
{
    public class MarketingElement
    {
        public int ID { get; set; }
        public int Status { get; set; }
        public string Modified { get; set; }
        public int ModifiedUserID { get; set; }
        public string LastSyncDate { get; set; }
        public string Name { get; set; }
        public string Type { get; set; }
        public decimal? Price { get; set; }
        /// <summary>
        /// StartDate, EndDate and CurrentStatus are strings, so the class does not itself decide
        /// whether an element is active on a given date.
        /// </summary>
        public string StartDate { get; set; }
        public string EndDate { get; set; }
        public string CurrentStatus { get; set; }
        public int? PhotographyPackSize { get; set; }
        public string JudoCode { get; set; }
        public string Description { get; set; }
        public bool? IsAvailableForSaleIndividual { get; set; }
    }
}
