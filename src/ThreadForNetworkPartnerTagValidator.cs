/*
 * Accepts a Connection only when a chain of lookups links it to the logged-in user. The message
 * thread (ParentEntityID) must belong to a support ticket, and the referenced person
 * (ChildEntityID) must have been created by the current user. The current user must belong to a
 * company, and the ticket's NetworkPartnerId must equal that company's ItemId. All lookups go
 * through the validation repository, and the current user id comes from the security context.
 */
using FluentValidation;
using FluentValidation.Results;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService;
using Dalsalix.Ecap.Entities.PrimaryEntities.SAA;

namespace TagValidators
{
    public class ThreadForNetworkPartnerTagValidator : ITagSpecificValidator
    {
        #region Members

        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider siteToken;

        #endregion

        #region Constructors

        public ThreadForNetworkPartnerTagValidator(IValidationRepository validationRepository,
            ISecurityContextProvider siteToken)
        {
            this.validationRepository = validationRepository;
            this.siteToken = siteToken;
            When(
                model => model.GetType() == typeof(Connection),
                () =>
                {
                    // This is the two-argument Must overload: FluentValidation passes the whole
                    // entity and the selected ParentEntityID. The method reads the id from the
                    // entity instead.
                    RuleFor(model => ((Connection)model).ParentEntityID).Cascade(CascadeMode.Stop)
                        .Must(BeSatisfiedByBusiness)
                        .WithMessage("Refered person doesn't exist/is not created by the loggedin User OR Corresponding company failed to resolve OR Corresponding support-ticket failed to resolve OR networkpartnerId is empty in supportTicket OR networkpartnerId doesn't match with companyId");
                });
        }

        #endregion

        #region Methods

        private bool BeSatisfiedByBusiness(EntityBase arg1, string arg2)
        {
            var connectionModel = arg1 as Connection;

            var createdBy = connectionModel.ChildEntityID;

            // The first lookup finds the SupportTicket parent of the MessageThread through the
            // "SupportTicket-For-MessageThread" link. With no link the rule fails before anything
            // else is loaded.
            var supportTicketCon = (Connection)validationRepository.GetParent("MessageThread",
                connectionModel.ParentEntityID, "SupportTicket", new string[]
                {
                    "SupportTicket-For-MessageThread"
                }, typeof(Connection));
            if (supportTicketCon == null)
            {
                return false;
            }

            var supportTicket =
                (SupportTicket)validationRepository.GetFullItemById(supportTicketCon.ParentEntityID,
                    "SupportTicket",
                    typeof(SupportTicket));
            var createdByPerson =
                (Person)validationRepository.GetFullItemById(createdBy, "Person", typeof(Person));

            // The second lookup finds the company of the current user through the "User-Of-NWP"
            // link, keyed by the security context's UserId. With no such link the rule fails.
            var loggedInUserCompanyCon = (Connection)validationRepository.GetParent("User",
                siteToken.GetSecurityContext().UserId, "Company", new string[]
                {
                    "User-Of-NWP"
                }, typeof(Connection));
            if (loggedInUserCompanyCon == null)
            {
                return false;
            }

            var company =
                (Company)validationRepository.GetFullItemById(loggedInUserCompanyCon.ParentEntityID,
                    "Company",
                    typeof(Company));

            // Every condition must hold for a pass. A missing person, another creator, an unloaded
            // company or ticket, or an empty NetworkPartnerId all fall through to false. The final
            // comparison is a case-sensitive string match against the company's ItemId.
            if (createdByPerson != null)
            {
                if (createdByPerson.CreatedBy.Equals(siteToken.GetSecurityContext().UserId))
                {
                    if (null!=company && supportTicket!=null)
                    {
                        if (!string.IsNullOrEmpty(supportTicket.NetworkPartnerId))
                        {
                            return supportTicket.NetworkPartnerId.Equals(company.ItemId);
                        }
                    }
                }
            }

            return false;
        }

        public override ValidationResult IsSatisfiedby(EntityBase entity)
        {
            return Validate(entity);
        }

        #endregion
    }
}
