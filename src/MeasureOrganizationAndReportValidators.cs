/*
 * Four FluentValidation validators check incoming entities for this module: two check Connection
 * links (Protocol to Measure, TechnicalFacility to Measure), and two check required text fields on
 * Organization and ReportInformation. Each constructor stores a validation repository and a
 * security context provider, then registers its rules. Every rule set begins with a check that the
 * current security context has a user id. The Connection validators also look up the parent and
 * child ids through the repository. IsSatisfiedby runs the registered rules through Validate and
 * returns the FluentValidation result.
 */
using FluentValidation;
using FluentValidation.Results;
using Dalsalix.Ecap.Entities.PrimaryEntities.SLPC;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;

using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public partial class ProtocolForMeasure : ITagSpecificValidator<Connection>
    {
        /// <summary>
        /// Used only by ParentExist and ChildExist to load the entities a connection points at.
        /// </summary>
        private readonly IValidationRepository validationRepository;
        /// <summary>
        /// Only the UserId of the current security context is read from this, by IsLoginUser.
        /// </summary>
        private readonly ISecurityContextProvider siteToken;

        public ProtocolForMeasure(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // ChildEntityID only anchors the rule and its error to a property; IsLoginUser ignores
            // the value and checks only the current user.
            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
            // ParentExist and ChildExist are declared below and receive the whole connection, not a
            // single id.
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no Protocol for this parent id(Protocol-For-Measure)");
            // Each rule chain holds a single Must, so CascadeMode.Stop has nothing further to skip
            // within any one of these chains.
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no Measure for this child id(Protocol-For-Measure)");
        }

        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // The item is loaded by parent id under the "Protocol" name and cast with as, so a
            // missing item or one of another type both give null and fail the rule.
            var data = validationRepository.GetFullItemById(entity.ParentEntityID, "Protocol", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Protocol)) as Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Protocol;
            return data != null;
        }

        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // Child ids are resolved under "Measure"; the rule passes only when a Measure instance
            // comes back.
            var data = validationRepository.GetFullItemById(entity.ChildEntityID, "Measure", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Measure)) as Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Measure;
            return data != null;
        }

        /// <summary>
        /// arg2 receives the selected property value but is unused; the result depends only on
        /// whether the security context carries a non-null UserId.
        /// </summary>
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Runs every rule registered in the constructor and returns their combined failures, each
        /// carrying its WithMessage text.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }

    public partial class TechnicalFacilityForMeasure : ITagSpecificValidator<Connection>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        /// <summary>
        /// Same rule layout as ProtocolForMeasure; only the parent lookup and the messages differ.
        /// </summary>
        public TechnicalFacilityForMeasure(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            RuleFor(model => model.ChildEntityID).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ParentExist).WithMessage("There is no TechnicalFacility for this parent id(TechnicalFacility-For-Measure)");
            RuleFor(model => model).Cascade(CascadeMode.Stop).Must(ChildExist).WithMessage("There is no Measure for this child id(TechnicalFacility-For-Measure)");
        }

        private bool ParentExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            // Parent ids are resolved under "TechnicalFacility" and must come back as a
            // TechnicalFacility instance to pass.
            var data = validationRepository.GetFullItemById(entity.ParentEntityID, "TechnicalFacility", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.TechnicalFacility)) as Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.TechnicalFacility;
            return data != null;
        }

        private bool ChildExist(EntityBase arg1)
        {
            var entity = arg1 as Connection;
            var data = validationRepository.GetFullItemById(entity.ChildEntityID, "Measure", typeof(Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Measure)) as Dalsalix.Ecap.Entities.PrimaryEntities.GalriDor.Measure;
            return data != null;
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(Connection entity)
        {
            return Validate(entity);
        }
    }

    /// <summary>
    /// Checks that an Organization has a logged-in user and non-empty name and contact fields.
    /// </summary>
    public class IsOrganizaiton : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsOrganizaiton(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;

            // The exact type comparison means a subclass of Organization, or any other entity
            // type, gets none of these rules and validates with no errors.
            When(model => model.GetType() == typeof(Organization), () =>
            {
                // Name only hosts the login check here; the next rule tests its actual content.
                RuleFor(model => ((Organization)model).Name).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                // Null and "" both fail; a string of only spaces passes, since IsNullOrEmpty does
                // not trim.
                RuleFor(model => ((Organization)model).Name).Cascade(CascadeMode.Stop).Must(IsNotNullOrEmpty).WithMessage("ORG.REQUIRED_MSG.NAME");
                RuleFor(model => ((Organization)model).ContactPerson).Cascade(CascadeMode.Stop).Must(IsNotNullOrEmpty).WithMessage("ORG.REQUIRED_MSG.CONTACTPERSON");
                // The message strings are returned to the caller exactly as written; no formatting
                // is applied here.
                RuleFor(model => ((Organization)model).ContactPersonEmail).Cascade(CascadeMode.Stop).Must(IsNotNullOrEmpty).WithMessage("ORG.REQUIRED_MSG.CONTACTPERSONEMAIL");
                RuleFor(model => ((Organization)model).ContactPersonDesignation).Cascade(CascadeMode.Stop).Must(IsNotNullOrEmpty).WithMessage("ORG.REQUIRED_MSG.CONTACTPERSONDESIGNATION");
            });
        }

        private bool IsNotNullOrEmpty(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        /// <summary>
        /// Any EntityBase is accepted; the When guard in the constructor decides whether the
        /// Organization rules apply.
        /// </summary>
        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }
    }

    /// <summary>
    /// Checks that a ReportInformation has a logged-in user and non-empty name, type, legend and
    /// query fields.
    /// </summary>
    public class IsReportInformation : ITagSpecificValidator
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        public IsReportInformation(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            // As with IsOrganizaiton, only an object whose runtime type is exactly
            // ReportInformation is checked; anything else passes unchecked.
            When(model => model.GetType() == typeof(ReportInformation), () =>
            {
                RuleFor(model => ((ReportInformation)model).ReportName).Cascade(CascadeMode.Stop).Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                // ReportName is tested twice: once to attach the login check, and here for
                // content.
                RuleFor(model => ((ReportInformation)model).ReportName).Cascade(CascadeMode.Stop).Must(IsNotNullOrEmpty).WithMessage("ORG.REQUIRED_MSG.REPORTNAME");
                RuleFor(model => ((ReportInformation)model).ReportType).Cascade(CascadeMode.Stop).Must(IsNotNullOrEmpty).WithMessage("ORG.REQUIRED_MSG.REPORTTYPE");
                RuleFor(model => ((ReportInformation)model).Legend).Cascade(CascadeMode.Stop).Must(IsNotNullOrEmpty).WithMessage("ORG.REQUIRED_MSG.LEGEND");
                // QueryInfo is checked for presence only; its content is never parsed or
                // inspected.
                RuleFor(model => ((ReportInformation)model).QueryInfo).Cascade(CascadeMode.Stop).Must(IsNotNullOrEmpty).WithMessage("ORG.REQUIRED_MSG.QUERYINFO");
            });
        }

        private bool IsNotNullOrEmpty(string arg)
        {
            return !string.IsNullOrEmpty(arg);
        }

        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return siteToken.GetSecurityContext().UserId != null;
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            // The result lists one failure for each rule that fails, in registration order, so a
            // missing user and empty fields can be reported together.
            return Validate(entity);
        }
    }
}
