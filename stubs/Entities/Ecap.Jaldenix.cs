// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.Jaldenix: concepts, their
// cross references, section descriptions and section trees, with only the members the validators
// read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.Jaldenix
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

    public class ConceptCrossReference
    {
        public bool IsMarkedForDelete { get; set; }
        public List<string> ArticleCrossReferences { get; set; }
        public string GroupId { get; set; }
    }

    public class Concept : EntityBase
    {
        public List<UIDesign> UIDesignProperties { get; set; }
        public List<ConceptCrossReference> ConceptCrossReferences { get; set; }
    }

    public class SectionDescription : EntityBase
    {
        public string ConceptId { get; set; }
    }

    public class SectionHierarchicalTree : EntityBase
    {
        public string SectionId { get; set; }
        public string ConceptId { get; set; }
        public List<string> ChildSectionIds { get; set; }
    }
}
