// Stand-in for the entity package Dalsalix.Zalvalor.Entities.PrimaryEntities.DigitalSignage: the
// food schedules shown on signage, with only the members the validators read.
namespace Dalsalix.Zalvalor.Entities.PrimaryEntities.DigitalSignage
{
    public class TimeSlot
    {
        public DateTime StartTime { get; set; }
        public DateTime EndTime { get; set; }
    }

    public class FoodSchedule
    {
        public string ItemId { get; set; }
        public DateTime LastModifiedDate { get; set; }
        public int ScheduleType { get; set; }
        public List<int> NumericSlots { get; set; }
        public List<DateTime> SpecificDateSlots { get; set; }
        public List<TimeSlot> DateRanges { get; set; }
        public List<TimeSlot> TimeSlots { get; set; }
        public FoodSchedule ChildFoodSchedule { get; set; }
    }
}
