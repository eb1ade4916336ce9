/*
 * Defines tag names as public string constants in the nested class Tags, plus two fixed arrays
 * that list some of them: a two-entry ForbiddenTags and a twenty-six-entry FreePassTags. Both
 * arrays name the constants instead of repeating the text, so a value changed in Tags flows into
 * them at the next compile. The class holds no instance state; everything is read through static
 * members.
 */
using System;
using System.Collections.Generic;

namespace TagValidators
{
    public class PlatformConstants
    {
        /// <summary>
        /// Order is UserFollowCompany then PersonForRm, so ForbiddenTags[1] is "Person-For-RM".
        /// static readonly fixes only the array reference; element assignment is still allowed, and
        /// because one array instance is shared by all readers, a write would change what each of
        /// them sees.
        /// </summary>
        public static readonly String[] ForbiddenTags = [Tags.UserFollowCompany, Tags.PersonForRm ];

        /// <summary>
        /// Twenty-six entries in the order written: index 0 is "Person" and index 25 is
        /// "ProductQueryTicket". No entry here is also in ForbiddenTags, and most constants in Tags
        /// are in neither array. Because entries come from Tags, the compiler checks a renamed
        /// constant, but changing a constant's value quietly changes this list.
        /// </summary>
        public static readonly String[] FreePassTags = [Tags.Person, Tags.SupportTicket, Tags.RegisteredUser,
            Tags.BusinessFile, Tags.IsAnAudio, Tags.MessageThread, Tags.Comment, Tags.Post, Tags.File, Tags.IsAText,
            Tags.IsAnExternalUrlPreview, Tags.IsAnImage, Tags.PurchasedFile, Tags.ThreadForNetworkPartner,
            Tags.ThreadForRM, Tags.Feedback, Tags.SearchResult, Tags.CommentOwner, Tags.GeneralSupportTicket, 
            Tags.MessageThreadForGeneralSupport, Tags.OwnerofJam, Tags.ParentJamOfAJam, Tags.RootJamOfAJam, Tags.IsAJam,
            Tags.Dictionary, Tags.ProductQueryTicket
            ];
        /// <summary>
        /// Every member is a public const String. Const values are copied into each assembly that
        /// reads them when that assembly is compiled, so after a value changes, any separately
        /// built code that uses it must be recompiled to see the new text. Because they are const,
        /// the arrays above also get complete values even though this class is declared after them.
        /// </summary>
        public class Tags
        {
            /// <summary>
            /// Keep each value exactly as written: a name and its text do not always match, so
            /// trace a tag by its string, not by the constant's name.
            /// </summary>
            public const String PostOwner = "Post-Owner";
            public const String Post = "Post";
            public const String Comment = "Comment";
            public const String LikeOwner = "Like-Owner";
            public const String CommentOfPost = "Comment-Of-Post";
            public const String BusinessfileOfFile = "Business-File-Of-File";
            public const String VoiceOveredAudioFileOfAudioFile = "Voice-Overed-Audio-File-Of-Audio-File";
            public const String FileInUserCart = "File-In-User-Cart";
            public const String BusinessFile = "Business-File";
            public const String AudioConnector = "Audio-Connector";
            public const String PurchasedFileOfFile = "Purchased-File-Of-File";
            public const String IsAnAudio = "Is-An-Audio";
            public const String PersonForUser = "Person-For-User";
            /// <summary>
            /// One of the only two entries in ForbiddenTags, along with PersonForRm two lines
            /// below.
            /// </summary>
            public const String UserFollowCompany = "User-Follow-Company";

            public const String PersonForRm = "Person-For-RM";
            public const String UserOfNwp = "User-Of-NWP";
            public const String SupportTicketForMessageThread = "SupportTicket-For-MessageThread";
            public const String Friend = "Friend";
            public const String FileInUserWishList = "File-In-User-Wishlist";
            public const String ThreadForNetworkPartner = "Thread-For-NetworkPartner";
            public const String ThreadForRM = "Thread-For-RM";
            public const String SupportTicketForBenefit = "SupportTicket-For-Benefit";
            /// <summary>
            /// Person, SupportTicket, RegisteredUser and File are all in FreePassTags, so editing
            /// one of these values also edits that list.
            /// </summary>
            public const String Person = "Person";
            public const String SupportTicket = "SupportTicket";
            public const String RegisteredUser = "Registered-User";
            public const String File = "File";
            public const String MessageThread = "MessageThread";
            public const String IsAText = "Is-A-Text";
            public const String IsAnExternalUrlPreview = "Is-An-External-Url-Preview";
            public const String IsAnImage = "Is-An-Image";
            public const String PurchasedFile = "Purchased-File";
            public const String Feedback = "Feedback";
            public const String SearchResult = "Search-Result";
            public const String CommentOwner = "Comment-Owner";
            /// <summary>
            /// These two values have no hyphens, unlike most here; both are in FreePassTags, with
            /// ProductQueryTicket as its last entry.
            /// </summary>
            public const String GeneralSupportTicket = "GeneralSupportTicket";
            public const String ProductQueryTicket = "ProductQueryTicket";

            public const String MessageThreadForGeneralSupport = "MessageThread-For-GeneralSupport";

            /// <summary>
            /// OwnerofJam, ParentJamOfAJam, RootJamOfAJam, IsAJam and Dictionary are in
            /// FreePassTags, but CollaboratorOfJam is not. The name OwnerofJam has a lower-case
            /// "of", while its value reads "Owner-Of-Jam".
            /// </summary>
            public const String OwnerofJam = "Owner-Of-Jam";
            public const String ParentJamOfAJam = "ParentJam-Of-A-Jam";
            public const String RootJamOfAJam = "RootJam-Of-A-Jam";
            public const String IsAJam = "Is-A-Jam";
            public const String Dictionary = "Dictionary";
            public const String CollaboratorOfJam = "Collaborator-Of-Jam";
            public const String IsAWaveGraph = "Is-A-Wave-Graph";
            /// <summary>
            /// The value shortens the name's words to "WG" and "Conv", as do the two lines after
            /// it, so a text search for WaveGraph or ConvertedAudioFile will not find these
            /// strings.
            /// </summary>
            public const String WaveGraphFixedOfConvAudioFile = "WG-Fixed-Of-Conv-Audio-File";
            public const String ConvertedAudioFileOfAudioFile = "Conv-Audio-File-Of-Audio-File";
            public const String WaveGraphDynamicOfConvAudioFile = "WG-Dynamic-Of-Conv-Audio-File";
            public const String IsASocialShareContent = "Is-A-SocialShareContent";
            public const String ProfileImageOfUser = "Profile-Image-Of-User";

            public const String ProfileImageOfPerson = "Profile-Image-Of-Person";

            /// <summary>
            /// "Is-An-Investment" is a prefix of "Is-An-InvestmentBond", so a starts-with test for
            /// the shorter value also matches the longer one; IsInvestmentBondForSave drops the
            /// "An" altogether.
            /// </summary>
            public const String IsAnInvestmentBond = "Is-An-InvestmentBond";
            public const String IsAnInvestment = "Is-An-Investment";
            /// <summary>
            /// SLPC values are written two ways: some join SLPC to the next word, as in
            /// "Is-A-SLPCCountry", and others hyphenate it, as in "Is-A-SLPC-Carrier" and
            /// "File-Of-SLPC-Document", so use the constants instead of building these strings by
            /// pattern.
            /// </summary>
            public const String IsASLPCCountry = "Is-A-SLPCCountry";
            public const String IsASLPCDocument = "Is-A-SLPCDocument";
            public const String IsASLPCDocumentCategory = "Is-A-SLPCDocumentCategory";
            public const String IsASLPCDocumentType = "Is-A-SLPCDocumentType";
            public const String FileOfSLPCDocument = "File-Of-SLPC-Document";
            public const String IsASLPCDocumentForAllFiles = "Is-A-SLPC-Document-For-AllFiles";
            public const String AdvisorOfPerson = "Advisor-Of-Person";
            public const String CarrierOfPerson = "Carrier-Of-Person";
            public const String CountryOfPerson = "Country-Of-Person";
            public const String IsASLPCCarrier = "Is-A-SLPC-Carrier";
            public const String KCPOfPerson = "KCP-Of-Person";
            public const String OpsOfPerson = "Ops-Of-Person";
            public const String TemporaryProfileUpdateRequest = "Temporary-Profile-Update-Request";
            public const String IsAnExternalUser = "Is-An-External-User";
            public const String FileForNetworkPartner = "File-For-NetworkPartner";
            public const String NetworkPartner = "NetworkPartner";
            public const String NetworkPartnerOfPerson = "NetworkPartner-Of-Person";

            /// <summary>
            /// These are the only all-lower-case values in the class. String equality in C# is
            /// case-sensitive by default, so "External-Manager" would not equal this value; keep
            /// the case as written.
            /// </summary>
            public const String ExternalManager = "external-manager";
            public const String ExternalSales = "external-sales";
            public const String IsASLPCCorporateNews = "Is-A-SLPC-Corporate-News";

            public const String IsInvestmentBondForSave = "Is-Investment-Bond-For-Save";
            public const String IsBlankAdmin = "Is-Blank-Admin";
            public const String IsACategory = "Is-A-Category";
            public const String NewsOfGenericCategory = "News-Of-GenericCategory";
            public const String OrganizationOfPerson = "Organization-Of-Person";

            public const String IsAnOrganization = "Is-An-Organization";

            /// <summary>
            /// Both values shorten the name's InternalSalesManager to "ISM".
            /// </summary>
            public const String InternalSalesManagerOfInternalUser = "ISM-Of-Internal-User";
            public const String InternalSalesManagerOfExternalUser = "ISM-Of-External-User";


            public const String CollaboratorOfSLPCWorkflow = "Collaborator-Of-SLPCWorkflow";
            public const String IsAWorkflowPathDefined = "Is-A-WorkflowPathDefined";
            public const String OwnerOfSLPCWorkflow = "Owner-Of-SLPCWorkflow";
            public const String SLPCWorkflowOfWorkflowPathDefined = "SLPCWorkflow-Of-WorkflowPathDefined";
            public const String WorkflowInstencesOfSLPCWrokflow = "WorkflowInstences-Of-SLPCWrokflow";
            public const String WorkflowOfWorkflowPathDefined = "Workflow-Of-WorkflowPathDefined";
            public const String InstanceOfWorkflowPathDefined = "Instance-Of-WorkflowPathDefined";
            public const String FileOfWorkflowEntity = "File-Of-WorkflowEntity";

            public const String IsValidEmailForDiscussion = "Is-Valid-Email-For-Discussion";
            public const String ProfileImageOfCustomer = "Profile-Image-Of-Customer";
            /// <summary>
            /// These thread values hyphenate "Message-Thread", unlike the one-word MessageThread
            /// constant, so the two forms are not interchangeable.
            /// </summary>
            public const String CustomerContractMessageThread = "Customer-Contract-Message-Thread";
            public const String NwpPortfolioMessageThread = "Nwp-Portfolio-Message-Thread";
            public const String CustomerGTMessageThread = "Customer-GT-Message-Thread";

            public const String CustomerQuoteMessageThread = "Customer-Quote-Message-Thread";
            public const String NetworkPartnerGTMessageThread = "Network-Partner-GT-Message-Thread";
            public const String NSQDiscussionMessageThread = "NSQ-Discussion-Message-Thread";

            public const String NwpOpportunityMessageThread = "Nwp-Opportunity-Message-Thread";

            public const String ContactPersonOfBeneficiary = "ContactPerson-Of-Beneficiary";
            public const String ContactPersonOfContactDetail = "ContactPerson-Of-ContactDetail";
            public const String ContactPersonOfDeclaration = "ContactPerson-Of-Declaration";
            /// <summary>
            /// The name shortens Declaration to "Declarat", but the value spells it out as
            /// "File-Of-Declaration-ContactPerson".
            /// </summary>
            public const String FileOfDeclaratContactPerson = "File-Of-Declaration-ContactPerson";
            /// <summary>
            /// In this block the name's Is or IsA prefix is mostly absent from the value:
            /// IsABeneficiary is "Beneficiary" and IsCompanyBasicInfo is "CompanyBasicInfo", while
            /// IsAuthorisedSignatory and IsASupportingDocument keep it as "Is-A-...".
            /// </summary>
            public const String IsABeneficiary = "Beneficiary";
            public const String IsAEmployee = "Employee";
            public const String IsAuthorisedSignatory = "Is-A-AuthorisedSignatory";
            public const String IsCompanyBasicInfo = "CompanyBasicInfo";
            public const String IsCompanyInformation = "CompanyInformation";
            public const String IsContactDetail = "ContactDetail";
            public const String IsContactPerson = "ContactPerson";
            public const String IsPremium = "Premium";
            public const String IsUploadLegalDocument = "UploadLegalDocument";
            public const String IsASupportingDocument = "Is-A-SupportingDocument";
            public const String SupportingDocumentOfWorkflowPathDefined = "SupportingDocument-Of-WorkflowPathDefined";
            public const String FileOfSLPCWorkflow = "File-Of-SLPCWorkflow";
            public const String FileOfSupportingDocument = "File-Of-SupportingDocument";
            public const String IsASupportingDocumentConfig = "Is-A-SupportingDocumentConfig";
            public const String SupportingDocumentConfigOfWorkflowPathDefined = "SupportingDocumentConfig-Of-WorkflowPathDefined";
            public const String SupportingDocumentOfSLPCWorkflow = "SupportingDocument-Of-SLPCWorkflow";

            public const String IsAReportInformation = "Is-A-ReportInformation";
            public const String IsAReportOfOrganization = "Is-A-Report-Of-Organization";
            public const String IsAnOrganizationOfDGIS = "Is-An-Organization-Of-DGIS";
            public const String FileOfSignatoryInformation = "File-Of-SignatoryInformation";
            public const String IsASignatoryInformation = "Is-A-SignatoryInformation";
            public const String SignatoryInformationOfSLPCWorkflow = "SignatoryInformation-Of-SLPCWorkflow";

            public const String AuditorOfClientSite = "Auditor-Of-Client-Site";
            /// <summary>
            /// The name says Client, but the value ends in "Client-Site", like FileOfClientSite and
            /// SiteManagerOfClientSite around it.
            /// </summary>
            public const String ContactPersonOfClient = "Contact-Person-Of-Client-Site";
            public const String ExternalAuditorOfAudit = "External-Auditor-Of-Audit";
            public const String FileOfClientSite = "File-Of-Client-Site";
            public const String InternalManagerOfAudit = "Internal-Manager-Of-Audit";
            public const String IsValidAudit = "Is-Valid-Audit";
            public const String IsValidClientSite = "Is-Valid-Client-Site";
            public const String SiteManagerOfClientSite = "Site-Manager-Of-Client-Site";

            /// <summary>
            /// Relation tags here follow "Is-Valid-&lt;Child&gt;-Of-&lt;Parent&gt;", while the
            /// group below uses "Is-Valid-&lt;Entity&gt;": IsValidTeamOfTournament is
            /// "Is-Valid-Team-Of-Tournament" and IsValidTeam is "Is-Valid-Team".
            /// </summary>
            public const String IsValidTeamOfTournament = "Is-Valid-Team-Of-Tournament";
            public const String IsValidLocationOfTournament = "Is-Valid-Location-Of-Tournament";
            public const String IsValidGameOfTournament = "Is-Valid-Game-Of-Tournament";
            public const String IsValidAthleteOfTeam = "Is-Valid-Athlete-Of-Team";
            public const String IsValidOfficialOfTeam = "Is-Valid-Official-Of-Team";
            public const String IsValidClipOfScene = "Is-Valid-Clip-Of-Scene";
            public const String IsValidVerdictOfPerson = "Is-Valid-Verdict-Of-Person";
            public const String IsValidVerdictOfScene = "Is-Valid-Verdict-Of-Scene";
            public const String IsValidSceneOfGame = "Is-Valid-Scene-Of-Game";
            public const String IsValidCameraOfScene = "Is-Valid-Camera-Of-Scene";

            /// <summary>
            /// Each value here is "Is-Valid-" followed by the entity word in the name; for example,
            /// IsValidClip is "Is-Valid-Clip".
            /// </summary>
            public const String IsValidTournament = "Is-Valid-Tournament";
            public const String IsValidAthlete = "Is-Valid-Athlete";
            public const String IsValidOfficial = "Is-Valid-Official";
            public const String IsValidGame = "Is-Valid-Game";
            public const String IsValidTeam = "Is-Valid-Team";
            public const String IsValidDisciplinary = "Is-Valid-Disciplinary";
            public const String IsValidCamera = "Is-Valid-Camera";
            public const String IsValidVerdict = "Is-Valid-Verdict";
            public const String IsValidScene = "Is-Valid-Scene";
            public const String IsValidLocation = "Is-Valid-Location";
            public const String IsValidClip = "Is-Valid-Clip";
        }


    }
}
