/*
 * Validates a Shipment with a single rule: its Tags must be non-null and have a Length above zero.
 * The constructor registers that rule, and IsSatisfiedby returns the result of running it through
 * Validate.
 */
using Microsoft.Extensions.Logging;
using Dalsalix.Ecap.Entities.PrimaryEntities.SmartCity;
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;

namespace TagValidators
{
    public class IsValidDraftedShipment : ITagSpecificValidator<Shipment>
    {
        private readonly IValidationRepository _validationRepository;
        private readonly ILogger<IsValidDraftedShipment> _ecapLogger;
        private readonly ISecurityContextProvider _siteToken;
        private readonly IRepository mongoRepository;
        public IsValidDraftedShipment(IValidationRepository validationRepository, ILogger<IsValidDraftedShipment> ecapLogger, ISecurityContextProvider siteToken, IRepository repository)
        {
            this._validationRepository = validationRepository;
            this._ecapLogger = ecapLogger;
            _siteToken = siteToken;
            this.mongoRepository = repository;
            
            // The null test comes first, so Length is read only when Tags exists. A null Tags and
            // a zero-length Tags both fail, and both report the one message below.
            RuleFor(model => model.Tags).Must(tag=> tag!=null && tag.Length>0)
                .WithMessage("Tags can not be empty or null");
        }
        /// <summary>
        /// Returns the ValidationResult, with any failure inside it rather than thrown.
        /// </summary>
        public override ValidationResult IsSatisfiedby(Shipment entity)
        {
            return Validate(entity);
        }
        private bool IsLoginUser(EntityBase arg1, string arg2)
        {
            return _siteToken.GetSecurityContext().UserId != null;
        }
    }
}
