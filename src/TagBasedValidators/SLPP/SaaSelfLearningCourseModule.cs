/*
 * Guards two entity types used for self-learning courses: a Connection must name the current user
 * as its child, and a Course must have the self-learning category. Each rule sits in its own When
 * block keyed on the exact runtime type, so a given entity triggers at most one of them.
 * IsSatisfiedby runs whichever rule applies through the base Validate.
 */
using FluentValidation;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.SAA;

namespace TagValidators.TagBasedValidators.SLPP
{
    public class SaaSelfLearningCourseModule : ITagSpecificValidator
    {
        private readonly ISecurityContextProvider siteToken;
        private readonly IValidationRepository validationRepository;

        public SaaSelfLearningCourseModule(IValidationRepository validationRepository, ISecurityContextProvider siteToken)
        {
            this.siteToken = siteToken;
            this.validationRepository = validationRepository;
            When(model => model.GetType() == typeof(Connection), () =>
            {
                RuleFor(model => ((Connection)model).ChildEntityID)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsValidUserRequest)
                    .WithMessage("You are pretending to be a different user.");
            });
            When(model => model.GetType() == typeof(Course), () =>
            {
                RuleFor(model => ((Course)model).CourseCategory)
                    .Cascade(CascadeMode.Stop)
                    .Must(IsRequestedCourseSelfLearningCategory)
                    .WithMessage("The course you've requested isn't of a self-learning type.");
            });
        }

        /// <summary>
        /// The comparison is exact and case-sensitive: self-learning passes, while Self-Learning,
        /// an empty value or null fails. The value is read from the entity and matches the
        /// courseCategory argument.
        /// </summary>
        private bool IsRequestedCourseSelfLearningCategory(EntityBase arg1, string courseCategory)
        {
            var modelSpecificObject = arg1 as Course;

            if (modelSpecificObject.CourseCategory == "self-learning") return true;
            else return false;
        }

        /// <summary>
        /// Passes only when ChildEntityID equals the UserId of the current security context; the
        /// userId argument holds the same ChildEntityID value.
        /// </summary>
        private bool IsValidUserRequest(EntityBase arg1, string userId)
        {
            var modelSpecificObject = arg1 as Connection;
            var securityContext = siteToken.GetSecurityContext();


            if (modelSpecificObject.ChildEntityID == securityContext.UserId) return true;
            else return false;
        }

        public override FluentValidation.Results.ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return base.Validate(entity);
        }
    }
}
