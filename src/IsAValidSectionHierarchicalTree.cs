/*
 * Checks a SectionHierarchicalTree record, which names a section, its concept and its child
 * sections, before it is stored. Four rules run on each record. The current security context must
 * carry a user ID. A concept that is given must exist. Section descriptions must exist under that
 * concept for the section and for each child. Linking the children under this section must not
 * form a cycle. Cycle detection walks upward from each proposed child through stored parent links,
 * and it treats the section being saved as one more parent of that child, because that edge is not
 * stored yet.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using FluentValidation;
using Dalsalix.Ecap.Entities.PrimaryEntities.Jaldenix;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.Entity;

namespace TagValidators
{
    public class IsAValidSectionHierarchicalTree : ITagSpecificValidator<SectionHierarchicalTree>
    {
        private readonly IValidationRepository validationRepository;
        private readonly ISecurityContextProvider securityContextProvider;
        public IsAValidSectionHierarchicalTree(IValidationRepository validationRepository, ISecurityContextProvider securityContextProvider)
        {
            this.validationRepository = validationRepository;
            this.securityContextProvider = securityContextProvider;

            // The generic base types the rule lambdas, so this check only excludes subclasses of
            // SectionHierarchicalTree.
            When(model => model.GetType() == typeof(SectionHierarchicalTree), () =>
            {
                RuleFor(model => model.SectionId).Cascade(CascadeMode.Stop)
                .Must(IsLoginUser).WithMessage("You are not LoggedIn user");
                RuleFor(model => model.ConceptId).Cascade(CascadeMode.Stop)
                .Must(HasCorrespondingConceptPresent).WithMessage("Corresponding Concept Not Found");
                RuleFor(model => model.SectionId).Cascade(CascadeMode.Stop)
                .Must(HasCorrespondingSectionDescriptionPresent).WithMessage("Corresponding SectionDescription Not Found");
                RuleFor(model => model.SectionId).Cascade(CascadeMode.Stop)
                .Must(HasNoCyclePresent).WithMessage("Tree can not have any cycles");
            });
        }
        /// <summary>
        /// A section's parents are the SectionIds of stored records whose ChildSectionIds list it,
        /// and the result can repeat an ID if several records list the same child.
        /// </summary>
        private IEnumerable<string> GetParents(string sectionId)
        {
            var result = validationRepository.GetItems<SectionHierarchicalTree>(x => x.ChildSectionIds.Contains(sectionId)).Select(x => x.SectionId);
            return result.AsEnumerable();
        }
        /// <summary>
        /// A null or empty path means nothing has been visited yet on this branch.
        /// </summary>
        private bool IsSectionPresentInPath(string sectionId, IEnumerable<string> path)
        {
            if (path == null || !path.Any())
            {
                return false;
            }

            return path.Contains(sectionId);
        }
        /// <summary>
        /// Depth-first upward walk where path holds the sections already visited on the current
        /// branch; finding sectionId in it means a loop. The primaryChild and primaryParent
        /// arguments carry the unsaved edge being validated.
        /// </summary>
        private bool HasNoCycleAbove(string sectionId, IEnumerable<string> path, string primaryChild, string primaryParent)
        {
            var currentPath = new List<string> { sectionId };
            if (IsSectionPresentInPath(sectionId, path))
            {
                return false;
            }

            // Concat builds a new sequence for each branch, so sibling branches don't see each
            // other's visits, and a section reached by two separate routes is not reported as a
            // cycle.
            path = path == null ? currentPath : path.Concat(currentPath);

            var parents = GetParents(sectionId);

            // For the new child, a stored parent list that already contains primaryParent ends
            // this branch as passing without walking further up.
            if (sectionId == primaryChild)
            {
                if (parents.Contains(primaryParent))
                {
                    return true;
                }

                // The proposed parent is added so the walk continues through it. Example: saving A
                // with child B while B already lists A as a child walks from B to A, then back to
                // B, which is already on the path, so a cycle is reported.
                parents = parents.Union(new List<string> { primaryParent });
            }

            if (parents == null || !parents.Any())
            {
                return true;
            }

            foreach (var parent in parents)
            {
                if (!HasNoCycleAbove(parent, path, primaryChild, primaryParent))
                {
                    return false;
                }
            }

            return true;
        }
        private SectionHierarchicalTree GetSectionHierarchicalTreeFromSectionId(string sectionId)
        {
            return validationRepository.GetItems<SectionHierarchicalTree>(x => x.SectionId == sectionId).FirstOrDefault();
        }
        private SectionHierarchicalTree GetSectionHierarchicalTreeFromItemId(string itemId)
        {
            return validationRepository.GetItems<SectionHierarchicalTree>(x => x.ItemId == itemId).FirstOrDefault();
        }

        private bool HasNoCyclePresent(SectionHierarchicalTree tree, string sectionId)
        {
            // A record with no children adds no edges and passes, but a record with children and a
            // blank SectionId fails.
            if (tree.ChildSectionIds == null || !tree.ChildSectionIds.Any())
            {
                return true;
            }
            if (string.IsNullOrWhiteSpace(sectionId))
            {
                return false;
            }
            try
            {
                foreach (var child in tree.ChildSectionIds)
                {
                    // Each child starts its own walk with an empty path, and the first cycle found
                    // stops the loop.
                    if (!HasNoCycleAbove(child, null, child, sectionId))
                    {
                        return false;
                    }
                }
            }
            catch (Exception)
            {
                throw;
            }
            return true;
        }
        /// <summary>
        /// The concept is optional, and a blank ConceptId passes.
        /// </summary>
        private bool HasCorrespondingConceptPresent(string conceptId)
        {
            if (!string.IsNullOrWhiteSpace(conceptId))
            {
                return validationRepository.GetItems<Concept>(x => x.ItemId == conceptId).Any();
            }
            return true;
        }
        /// <summary>
        /// A description matches on ItemId equal to the section ID together with the same
        /// ConceptId; a blank concept skips the lookup and passes.
        /// </summary>
        private bool IsSectionDescriptionPresent(string sectionId, string conceptId)
        {
            if (!string.IsNullOrWhiteSpace(conceptId))
            {
                return validationRepository.GetItems<SectionDescription>(x => x.ItemId == sectionId && x.ConceptId == conceptId).Any();
            }
            return true;
        }
        private bool HasCorrespondingSectionDescriptionPresent(SectionHierarchicalTree model, string sectionId)
        {
            // A blank SectionId counts as present, but the children are still checked against the
            // concept.
            var parentExists = string.IsNullOrWhiteSpace(sectionId) || IsSectionDescriptionPresent(sectionId, model.ConceptId);

            // When the section's own description is missing, the method returns false without
            // looking at the children.
            if (model.ChildSectionIds == null || !model.ChildSectionIds.Any() || !parentExists)
            {
                return parentExists;
            }

            foreach (var childSectionId in model.ChildSectionIds)
            {
                if (!IsSectionDescriptionPresent(childSectionId, model.ConceptId))
                {
                    return false;
                }
            }

            return parentExists;
        }

        /// <summary>
        /// Passes whenever the security context has a non-null UserId; the SectionId value is not
        /// used.
        /// </summary>
        private bool IsLoginUser(EntityBase model, string sectionId)
        {
            var userId = securityContextProvider.GetSecurityContext().UserId;

            return userId != null;
        }

        /// <summary>
        /// The generic base lets this override take a SectionHierarchicalTree directly, with no
        /// cast.
        /// </summary>
        public override FluentValidation.Results.ValidationResult IsSatisfiedby(SectionHierarchicalTree entity)
        {
            return Validate(entity);
        }
    }
}
