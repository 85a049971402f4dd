/*
 * Shapes the country list reply: dsCountries nested twice, then ttCountry rows of CntryCd and
 * Descr. CntryCd is the same field name that TownResource and GetProfileResource use.
 */
using System.Collections.Generic;
namespace WELVORIO.ApiServices.Resources
{
    public class CountryWapperResource
    {
        public CountryWapper2Resource dsCountries { get; set; }
    }

    public class CountryWapper2Resource
    {
        public CountryWapper3Resource dsCountries { get; set; }
    }

    public class CountryWapper3Resource
    {
        public List<CountryResource> ttCountry { get; set; }
    }

    public class CountryResource
    {
        public string CntryCd { get; set; }
        public string Descr { get; set; }
    }
}
