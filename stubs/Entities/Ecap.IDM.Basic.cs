// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.IDM.Basic: the basic
// values of the IDM records, with only the members the validators read.
namespace Dalsalix.Ecap.Entities.PrimaryEntities.IDM.Basic
{
    public class Area
    {
        public string Country { get; set; }
        public string Address { get; set; }
    }
}
