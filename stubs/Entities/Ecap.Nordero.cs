// Stand-in for the entity package Dalsalix.Ecap.Entities.PrimaryEntities.Nordero: the settings records of the software catalogue, with only the members the validators read.
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace Dalsalix.Ecap.Entities.PrimaryEntities.Nordero
{
    public class NorderoProductLanguage : EntityBase
    {
        public string LanguageName { get; set; }
    }

    public class NorderoApplicationTypeSetting : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoInstallerTypeSetting : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoArchitectureSetting : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoOSTypeSetting : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoOfficeSetting : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoOfficeReleaseChannel : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoOfficeBitness : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoOSBitness : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoOfficeVersion : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoOSLanguage : EntityBase
    {
        public string Code { get; set; }
    }

    public class NorderoResourceDeploymentPerUser : EntityBase
    {
        public string Name { get; set; }
        public string InformationText { get; set; }
    }

    public class NorderoClientType : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoEnvDeploymentSystemSetting : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoProductVendorSetting : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoVendorPackageSetting : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoSetupTechnologySetting : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoProductCategory : EntityBase
    {
        public string Name { get; set; }
    }

    public class NorderoTermsAndCondition : EntityBase
    {
        public string FileId { get; set; }
    }
}
