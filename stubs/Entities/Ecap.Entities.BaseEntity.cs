// Stand-in for the entity package Dalsalix.Ecap.Entities.BaseEntity: the contact parts shared by several records, with only the members the validators read.
namespace Dalsalix.Ecap.Entities.BaseEntity
{
    public class EmailDetail
    {
        public string Email { get; set; }
        public string Type { get; set; }
    }

    public class PhoneDetail
    {
        public string Phone { get; set; }
        public string Type { get; set; }
    }
}
