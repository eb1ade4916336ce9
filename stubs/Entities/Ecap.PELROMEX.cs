// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.PELROMEX: games, scenes, teams, tournaments and verdicts, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.PELROMEX
{
    public class Game : EntityBase
    {
    }

    public class Scene : EntityBase
    {
    }

    public class GameTeam : EntityBase
    {
        public string TeamName { get; set; }
    }

    public class Tournament : EntityBase
    {
        public string Name { get; set; }
    }

    public class Verdict : EntityBase
    {
        public string VerdictType { get; set; }
    }
}
