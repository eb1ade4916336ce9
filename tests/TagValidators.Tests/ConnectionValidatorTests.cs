/*
 * Runs the tag validators that guard Connection records, the links from a parent record to a child
 * record, plus a few validators of plain records, through Host.Errors, and compares the messages
 * they return, in order, with an exact list. Store holds one small record per entity group and
 * three existing connections. Link writes a new connection between two ids, and Check runs a
 * validator on it against Store as u-1. Most tests show a link that passes, then change one end,
 * the tags, the user or the store. Tests that need another store call Errors with an edited copy
 * of Store.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class ConnectionValidatorTests
    {
        /// <summary>
        /// u-1 is the stored User. It created Person p-1, both posts and Jam jam-1, and a
        /// User-Of-NWP link makes it a child of Company co-1. post-1 is tagged Post and post-2
        /// Comment. A Like-Owner link already joins p-1 to post-2. Ticket st-1 names co-1 and
        /// parents message thread mt-1. File f-1 is tagged Is-An-Audio and f-2 has no tags. Comment
        /// cm-1 carries the one subscriber email of Discussion d-1, while cm-2 does not.
        /// </summary>
        const string Store = """
            {
              "Person": [ { "ItemId": "p-1", "CreatedBy": "u-1" } ], "User": [ { "ItemId": "u-1" } ],
              "Post": [ { "ItemId": "post-1", "Tags": ["Post"], "CreatedBy": "u-1" }, { "ItemId": "post-2", "Tags": ["Comment"], "CreatedBy": "u-1" } ],
              "File": [ { "ItemId": "f-1", "Tags": ["Is-An-Audio"] }, { "ItemId": "f-2" } ], "BusinessFile": [ { "ItemId": "bf-1", "Tags": ["Business-File"] } ],
              "Client": [ { "ItemId": "cl-1" } ], "ClientPlace": [ { "ItemId": "cp-1" } ], "Audit": [ { "ItemId": "a-1" } ],
              "Category": [ { "ItemId": "cat-1" } ], "Event": [ { "ItemId": "ev-1" } ], "Minute": [ { "ItemId": "m-1" } ], "Measure": [ { "ItemId": "me-1" } ],
              "Protocol": [ { "ItemId": "pr-1" } ], "TechnicalFacility": [ { "ItemId": "tf-1" } ], "Jam": [ { "ItemId": "jam-1", "CreatedBy": "u-1" } ],
              "SnProductWorkflowPath": [ { "ItemId": "swp-1" } ], "WorkflowPathDefined": [ { "ItemId": "wpd-1" } ], "SLPCWorkflow": [ { "ItemId": "wf-1" } ],
              "NetworkPartner": [ { "ItemId": "np-1", "NumberOfCustomers": 5, "TotalProductionInCHF": 1000.5 } ], "Customer": [ { "ItemId": "cu-1" } ],
              "Company": [ { "ItemId": "co-1" } ], "SupportTicket": [ { "ItemId": "st-1", "NetworkPartnerId": "co-1" } ],
              "Discussion": [ { "ItemId": "d-1", "Subscribers": ["a@b.com"] } ], "Comment": [ { "ItemId": "cm-1", "Email": "a@b.com" }, { "ItemId": "cm-2", "Email": "x@y.com" } ],
              "Connection": [
                { "Tags": ["SupportTicket-For-MessageThread"], "ParentEntityName": "SupportTicket", "ParentEntityID": "st-1", "ChildEntityName": "MessageThread", "ChildEntityID": "mt-1" },
                { "Tags": ["User-Of-NWP"], "ParentEntityName": "Company", "ParentEntityID": "co-1", "ChildEntityName": "User", "ChildEntityID": "u-1" },
                { "Tags": ["Like-Owner"], "ParentEntityName": "Post", "ParentEntityID": "post-2", "ChildEntityName": "Person", "ChildEntityID": "p-1" } ]
            }
            """;

        /// <summary>
        /// Builds a connection with ItemId new. tags is inserted as raw JSON, so it must be an
        /// array text such as ["User-Of-NWP"]; the default is an empty array. In the $$ raw string,
        /// only double braces interpolate.
        /// </summary>
        static string Link(string parent, string parentId, string child, string childId, string tags = "[]") =>
            $$"""{ "ItemId": "new", "Tags": {{tags}}, "ParentEntityName": "{{parent}}", "ParentEntityID": "{{parentId}}", "ChildEntityName": "{{child}}", "ChildEntityID": "{{childId}}" }""";

        /// <summary>
        /// Runs the validator on a Connection record against Store as u-1, unless user names
        /// another id or null.
        /// </summary>
        static string[] Check(string validator, string record, string user = "u-1") => Errors(validator, record, Store, user, "Connection");

        /// <summary>
        /// Both ends exist: valid. The ids swapped: each end is looked up in the other's group and
        /// missing, so the validator reports the failures given (in rule order).
        /// </summary>
        [Theory]
        [InlineData("AuditSupervisorOfClient", "Client", "cl-1", "Person", "p-1", "There is no client for this parent id|There is no client manager for this child id")]
        [InlineData("CategoryForEvent", "Category", "cat-1", "Event", "ev-1", "There is no Category for this parent id(Category-For-Event)|There is no Event for this child id(Category-For-Event)")]
        [InlineData("ClientSiteOfClient", "Client", "cl-1", "File", "f-1", "There is no Site Map for this parent id (ClientSite-Of-Client)|There is no file for this child id (ClientSite-Of-Client)")]
        [InlineData("ContactPersonOfClient", "Client", "cl-1", "Person", "p-1", "There is no Client for this parent id (ContactPersonOfClient)|There is no Contact Person for this child id (ContactPersonOfClient)")]
        [InlineData("ContactPersonOfClientManufacturer", "ClientPlace", "cp-1", "Person", "p-1", "There is no manufacturer for this parent id (ContactPersonOfClientManufacturer)|There is no conatact person for this child id (ContactPersonOfClientManufacturer)")]
        [InlineData("DocumentOfAudit", "Audit", "a-1", "File", "f-1", "There is no audit for this parent id (Document-Of-Audit)|There is no document for this child id (Document-Of-Audit)")]
        [InlineData("ExternalAuditorOfAudit", "Audit", "a-1", "Person", "p-1", "There is no audit for this parent id|There is no auditor for this child id")]
        [InlineData("InternalManagerOfAudit", "Audit", "a-1", "Person", "p-1", "There is no audit for this parent id|There is no internal manager for this child id")]
        [InlineData("FileOfManufacturer", "ClientPlace", "cp-1", "File", "f-1", "There is no Site Map for this parent id (FileOfManufacturer)|There is no file for this child id (FileOfManufacturer)")]
        [InlineData("FileOfSite", "ClientPlace", "cp-1", "File", "f-1", "There is no Site Map for this parent id (FileOfSite)|There is no file for this child id (FileOfSite)")]
        [InlineData("MinuteForEvent", "Minute", "m-1", "Event", "ev-1", "There is no Minute for this parent id(Minute-For-Event)|There is no Event for this child id(Minute-For-Event)")]
        [InlineData("MinuteForMeasure", "Minute", "m-1", "Measure", "me-1", "There is no Minute for this parent id(Minute-For-Measure)|There is no Measure for this child id(Minute-For-Measure)")]
        [InlineData("MinuteForProtocol", "Minute", "m-1", "Protocol", "pr-1", "There is no Minute for this parent id(Minute-For-Protocol)|There is no Protocol for this child id(Minute-For-Protocol)")]
        [InlineData("ProtocolForMeasure", "Protocol", "pr-1", "Measure", "me-1", "There is no Protocol for this parent id(Protocol-For-Measure)|There is no Measure for this child id(Protocol-For-Measure)")]
        [InlineData("TechnicalFacilityForMeasure", "TechnicalFacility", "tf-1", "Measure", "me-1", "There is no TechnicalFacility for this parent id(TechnicalFacility-For-Measure)|There is no Measure for this child id(TechnicalFacility-For-Measure)")]
        [InlineData("WorkflowPathDefinedOfSnProductWorkflowPath", "SnProductWorkflowPath", "swp-1", "WorkflowPathDefined", "wpd-1", "CHILD_DOES_NOT_EXIST|PARENT_DOES_NOT_EXIST")]
        [InlineData("WorkflowPdfOfSLPCWorkflowTagValidator", "SLPCWorkflow", "wf-1", "File", "f-1", "There is no file for this child id|There is no SLPCWorkflow for this parent id")]
        [InlineData("IsLogoForNetworkPartner", "NetworkPartner", "np-1", "File", "f-1", "NetworkParter does not exist|File does not exist")]
        [InlineData("BusinessFileOfFileTagValidator", "File", "f-1", "BusinessFile", "bf-1", "File Must exist|BusinessFile Must exist with tag \"Business-File\"")]
        [InlineData("ProfileImageOfCustomer", "Customer", "cu-1", "File", "f-1", "File Must exist")]
        public void BothEndsMustExist(string validator, string parent, string parentId, string child, string childId, string missing)
        {
            // Every row's link, with the ids as Store holds them and no tags, passes for u-1.
            Assert.Empty(Check(validator, Link(parent, parentId, child, childId)));
            // Example: CategoryForEvent looks for ev-1 among the Categories and cat-1 among the
            // Events and reports both misses. Several rows report the child first.
            // ProfileImageOfCustomer reports only the File end, though Customer f-1 is missing
            // too.
            Assert.Equal(missing.Split('|'), Check(validator, Link(parent, childId, child, parentId)));
        }

        [Theory]
        [InlineData("AuditSupervisorOfClient", "Client", "cl-1", "Person", "p-1")]
        [InlineData("CategoryForEvent", "Category", "cat-1", "Event", "ev-1")]
        [InlineData("DocumentOfAudit", "Audit", "a-1", "File", "f-1")]
        [InlineData("MinuteForEvent", "Minute", "m-1", "Event", "ev-1")]
        [InlineData("ProtocolForMeasure", "Protocol", "pr-1", "Measure", "me-1")]
        public void ASignedOutUserCannotLink(string validator, string parent, string parentId, string child, string childId)
        {
            // Both ends exist, yet the login message is the only one.
            Assert.Equal(new[] { "You are not LoggedIn user" }, Check(validator, Link(parent, parentId, child, childId), user: null));
        }

        [Fact]
        public void WorkflowLinksNeedTheirNamesDistinctIdsAndNoTwin()
        {
            // File is not the child group this validator takes. Only the name message appears, not
            // a failed lookup of wpd-1.
            Assert.Equal(new[] { "PARENTNAME_OR_CHILDNAME_INVALID" }, Check("WorkflowPathDefinedOfSnProductWorkflowPath", Link("SnProductWorkflowPath", "swp-1", "File", "wpd-1")));
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN" }, Check("WorkflowPathDefinedOfSnProductWorkflowPath", Link("SnProductWorkflowPath", "swp-1", "WorkflowPathDefined", "wpd-1"), user: null));
            // Both ids are wf-1: the parent exists, but no File has that id.
            Assert.Equal(new[] { "Parent and child id are same", "There is no file for this child id" }, Check("WorkflowPdfOfSLPCWorkflowTagValidator", Link("SLPCWorkflow", "wf-1", "File", "wf-1")));
            // Inserts, ahead of the stored links, an untagged link from wf-1 to f-1, so the next
            // identical link has a twin.
            var twin = Store.Replace("\"Connection\": [", """ "Connection": [ { "ParentEntityName": "SLPCWorkflow", "ParentEntityID": "wf-1", "ChildEntityName": "File", "ChildEntityID": "f-1" }, """);
            Assert.Equal(new[] { "Connection already exists" }, Errors("WorkflowPdfOfSLPCWorkflowTagValidator", Link("SLPCWorkflow", "wf-1", "File", "f-1"), twin, type: "Connection"));
        }

        [Fact]
        public void AudioConnectorNeedsAnAudioFileAndABusinessFileTag()
        {
            // f-1 carries Is-An-Audio, and the link carries Business-File-Of-File.
            Assert.Empty(Check("AudioConnectorTagValidator", Link("File", "f-1", "BusinessFile", "bf-1", """["Business-File-Of-File"]""")));
            // f-2 has no audio tag and the link only Audio-Connector, one message each.
            Assert.Equal(new[] { "File Must exist with \"Audio\" Tag", "Connection should contain \"Business-File\" or \"Purchased-File-Of-File\" Tag" },
                Check("AudioConnectorTagValidator", Link("File", "f-2", "BusinessFile", "bf-1", """["Audio-Connector"]""")));
        }

        [Fact]
        public void CollaboratorOfJamNeedsTheJamsCreatorAndAPerson()
        {
            Assert.Empty(Check("CollaboratorOfJam", Link("Person", "p-1", "Jam", "jam-1")));
            // u-2 did not create jam-1, although every record exists.
            Assert.Equal(new[] { "Jam is not created by you" }, Check("CollaboratorOfJam", Link("Person", "p-1", "Jam", "jam-1"), user: "u-2"));
            // No Person p-2 is stored.
            Assert.Equal(new[] { "Person is not exist" }, Check("CollaboratorOfJam", Link("Person", "p-2", "Jam", "jam-1")));
        }

        [Fact]
        public void CommentOfPostJoinsAPostAndTheUsersComment()
        {
            // The Post-tagged post-1 is the parent and the Comment-tagged post-2 the child, both
            // created by u-1.
            Assert.Empty(Check("CommentOfPostTagValidator", Link("Post", "post-1", "Post", "post-2")));
            // With the ends swapped, each post has the wrong tag for its end, and the check as u-2
            // adds the third message.
            Assert.Equal(new[] { "Main Post Must exist with tag \"Post\"", "Comment Post Must exist with tag \"Comment\"", "Person Must Be logged in" },
                Check("CommentOfPostTagValidator", Link("Post", "post-2", "Post", "post-1"), user: "u-2"));
        }

        /// <summary>A like of the user's own comment does not stop its Comment-Owner link; a second Comment-Owner link is stopped.</summary>
        [Fact]
        public void CommentAndLikeOwnersArePeopleOfTheUser()
        {
            // post-2 is tagged Comment and was created by u-1, the creator of p-1.
            Assert.Empty(Check("CommentOwnerTagValidator", Link("Post", "post-2", "Person", "p-1")));
            // post-1 is tagged Post, not Comment.
            Assert.Equal(new[] { "Post is not found or post is not created by the refered person or post doesn't contain \"Comment\" tag" },
                Check("CommentOwnerTagValidator", Link("Post", "post-1", "Person", "p-1")));
            // Turns the stored Like-Owner link of p-1 to post-2 into a Comment-Owner link.
            var commented = Store.Replace("[\"Like-Owner\"]", "[\"Comment-Owner\"]");
            Assert.Equal(new[] { "Connection already exists" }, Errors("CommentOwnerTagValidator", Link("Post", "post-2", "Person", "p-1"), commented, type: "Connection"));
            Assert.Empty(Check("LikeOwnerTagValidator", Link("Post", "post-1", "Person", "p-1")));
            // The stored Like-Owner link already joins these ends.
            Assert.Equal(new[] { "Connection already exists" }, Check("LikeOwnerTagValidator", Link("Post", "post-2", "Person", "p-1")));
            // p-2 is not stored, giving both messages.
            Assert.Equal(new[] { "Person Must exist", "Person Must Be logged in" }, Check("LikeOwnerTagValidator", Link("Post", "post-1", "Person", "p-2")));
        }

        [Fact]
        public void ThreadForNetworkPartnerNeedsTheTicketOfTheUsersCompany()
        {
            // Every failure below gives this one message, whichever condition fails.
            const string message = "Refered person doesn't exist/is not created by the loggedin User OR Corresponding company failed to resolve OR Corresponding support-ticket failed to resolve OR networkpartnerId is empty in supportTicket OR networkpartnerId doesn't match with companyId";
            // The store lines up: u-1 created p-1 and is a user of co-1, mt-1 is the child of
            // ticket st-1, and st-1 names co-1 as NetworkPartnerId.
            Assert.Empty(Check("ThreadForNetworkPartnerTagValidator", Link("MessageThread", "mt-1", "Person", "p-1")));
            // No ticket parents mt-2.
            Assert.Equal(new[] { message }, Check("ThreadForNetworkPartnerTagValidator", Link("MessageThread", "mt-2", "Person", "p-1")));
            Assert.Equal(new[] { message }, Check("ThreadForNetworkPartnerTagValidator", Link("MessageThread", "mt-1", "Person", "p-1"), user: "u-2"));
            // The ticket now names co-2, which differs from u-1's company co-1.
            Assert.Equal(new[] { message }, Errors("ThreadForNetworkPartnerTagValidator", Link("MessageThread", "mt-1", "Person", "p-1"), Store.Replace("\"NetworkPartnerId\": \"co-1\"", "\"NetworkPartnerId\": \"co-2\""), type: "Connection"));
        }

        [Fact]
        public void UserOfNWPNeedsItsTagAPartnerOrCustomerAndAUser()
        {
            // A Customer parent, the stored User u-1 and the User-Of-NWP tag pass.
            Assert.Empty(Check("UserOfNWPTagValidator", Link("Customer", "cu-1", "User", "u-1", """["User-Of-NWP"]""")));
            // An empty tag array gives the first two messages. The Company group is neither
            // accepted parent group, and u-2 is not a stored User.
            Assert.Equal(new[] { "Must have at least one tag", "Tag must be valid", "NetworkPartner or Customer Must Exist", "Child Must Exist" },
                Check("UserOfNWPTagValidator", Link("Company", "co-1", "User", "u-2")));
        }

        [Fact]
        public void SocialShareNeedsTheSignedInCreatorOfTheContent()
        {
            // u-1 created both Person p-1 and post-1.
            Assert.Empty(Check("IsASocialShareContent", Link("Person", "p-1", "Post", "post-1")));
            Assert.Equal(new[] { "You can not share it" }, Check("IsASocialShareContent", Link("Person", "p-1", "Post", "post-1"), user: null));
            // The ends are swapped and the user is u-2; the message is the same as when signed
            // out.
            Assert.Equal(new[] { "You can not share it" }, Check("IsASocialShareContent", Link("Post", "post-1", "Person", "p-1"), user: "u-2"));
        }

        [Fact]
        public void DiscussionCommentsComeFromSubscribers()
        {
            Assert.Empty(Check("IsValidEmailForDiscussionTagValidator", Link("Discussion", "d-1", "Comment", "cm-1")));
            Assert.Equal(new[] { "COMMENT.INVALID_EMAIL" }, Check("IsValidEmailForDiscussionTagValidator", Link("Discussion", "d-1", "Comment", "cm-2")));
        }

        [Fact]
        public void NetworkPartnerKeepsItsFiguresAndNeedsItsTexts()
        {
            const string partner = """{ "ItemId": "np-1", "NumberOfCustomers": 5, "TotalProductionInCHF": 1000.5, "Name": "NP", "Description": "d", "Logo": "f-1" }""";
            const string type = "Dalsalix.Ecap.Entities.PrimaryEntities.SAA.NetworkPartner";
            // np-2 is not stored, so the record passes with the same figures under that id.
            Assert.Empty(Errors("IsNetworkPartner", partner, Store, type: type));
            Assert.Empty(Errors("IsNetworkPartner", partner.Replace("np-1", "np-2"), Store, type: type));
            // The first Replace also turns 1000.5 into 1000.6, so the record ends with
            // NumberOfCustomers 6, TotalProductionInCHF 1000.6 and an empty Logo: one message
            // each.
            Assert.Equal(new[] { "Number of customer should not be changed.", "Total Production should not be changed.", "Logo should not be Empty" },
                Errors("IsNetworkPartner", partner.Replace("5", "6").Replace("1000.5", "1000.6").Replace("\"f-1\"", "\"\""), Store, type: type));
        }

        [Fact]
        public void RecordsWithRequiredFields()
        {
            Assert.Empty(Errors("EntitySecurityPermissionsArchiveTagValidator", """{ "EntityName": "Person", "EntityItemId": "p-1" }"""));
            // With EntityItemId left out, its message is the only one.
            Assert.Equal(new[] { "EntityItemId is required field" }, Errors("EntitySecurityPermissionsArchiveTagValidator", """{ "EntityName": "Person" }"""));
            Assert.Empty(Errors("IsAWorkflowActivityTemporarySavedData", """{ "ItemId": "0123456789abcdef0123456789abcdef" }"""));
            // The passing ItemId has 32 hexadecimal characters. short, checked with no user, gives
            // the login code and ERR_MSG_INVALID_ID.
            Assert.Equal(new[] { "YOU_ARE_NOT_LOGGED_IN", "ERR_MSG_INVALID_ID" }, Errors("IsAWorkflowActivityTemporarySavedData", """{ "ItemId": "short" }""", user: null));
            Assert.Empty(Errors("IsOrganizaiton", """{ "Name": "O", "ContactPerson": "A", "ContactPersonEmail": "a@b.com", "ContactPersonDesignation": "CEO" }""", type: "Organization"));
            // A missing ContactPersonEmail is the only failure here.
            Assert.Equal(new[] { "ORG.REQUIRED_MSG.CONTACTPERSONEMAIL" }, Errors("IsOrganizaiton", """{ "Name": "O", "ContactPerson": "A", "ContactPersonDesignation": "CEO" }""", type: "Organization"));
            Assert.Empty(Errors("IsReportInformation", """{ "ReportName": "R", "ReportType": "T", "Legend": "L", "QueryInfo": "Q" }""", type: "ReportInformation"));
            // Signed out and without QueryInfo, the login message comes first.
            Assert.Equal(new[] { "You are not LoggedIn user", "ORG.REQUIRED_MSG.QUERYINFO" }, Errors("IsReportInformation", """{ "ReportName": "R", "ReportType": "T", "Legend": "L" }""", user: null, type: "ReportInformation"));
        }

        [Fact]
        public void PersonsAreNotAdminsBesideAManagerRole()
        {
            Assert.Empty(Errors("IsValidPerson", """{ "Roles": ["admin", "user"] }"""));
            // admin alongside project manager fails in either order, as does site manager, while
            // admin with user passes.
            Assert.Equal(new[] { "This person is not allow for admin role" }, Errors("IsValidPerson", """{ "Roles": ["admin", "project manager"] }"""));
            Assert.Equal(new[] { "This person is not allow for admin role" }, Errors("IsValidPerson", """{ "Roles": ["site manager", "admin"] }"""));
        }

        [Fact]
        public void TriggerAcceptsEveryRecord()
        {
            // Even with no user, the record gives no message.
            Assert.Empty(Errors("TriggerTagValidator", """{ "ItemId": "t-1" }""", user: null));
        }
    }
}
