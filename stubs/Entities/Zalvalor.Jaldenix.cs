// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.Jaldenix: concepts and
// section descriptions, with only the members the validators read.
using Dalsalix.Zalvalor.Entities.PrimaryEntities.DigitalSignage;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.Jaldenix
{
    public class Media
    {
        public string StorageServiceId { get; set; }
    }

    public class UIDesign
    {
        public string ItemId { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public List<Media> MediaList { get; set; }
    }

    public class Concept : EntityBase
    {
    }

    public class SectionDescription : EntityBase
    {
        public string ConceptId { get; set; }
        public List<UIDesign> UIDesignProperties { get; set; }
        public List<FoodSchedule> FoodSchedules { get; set; }
        public List<string> PreselectedItems { get; set; }
        public int MaxQuantity { get; set; }
    }
}
