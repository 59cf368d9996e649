/*
 * CATID and CATVAL string pair; TDSReport.SearchCategoryList holds a list of these.
 */
using System;
using System.Collections.Generic;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities.Purchase
{
    public class SearchCategory
    {
        public string CATID { get; set; }
        public string CATVAL { get; set; }
    }
}
