/*
 * Checks the platform validators through Host, covering validators that pass anything, one that
 * rejects everything, and those that check connections against stored connections. NewConnection
 * links Person p-1 to post-2, while Store already holds a connection from p-1 to post-1. Each case
 * changes one id or the signed-in user and expects exactly one failure. The wishlist test builds
 * its own store of a user, a business file and the connection joining that file to a File.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class PlatformValidatorTests
    {
        const string NewConnection = """{ "ItemId": "c-2", "ParentEntityName": "Person", "ParentEntityID": "p-1", "ChildEntityName": "Post", "ChildEntityID": "post-2" }""";
        /// <summary>
        /// The stored connection is tagged Comment-Of-Post while the new one has no tags, yet a
        /// matching parent and child below still count as an existing connection.
        /// </summary>
        const string Store = """{ "Connection": [ { "ItemId": "c-1", "Tags": ["Comment-Of-Post"], "ParentEntityName": "Person", "ParentEntityID": "p-1", "ChildEntityName": "Post", "ChildEntityID": "post-1" } ] }""";

        [Theory]
        [InlineData("GCBase")]
        [InlineData("DebugModeValidator")]
        [InlineData("FriendTagValidator")]
        [InlineData("MarketUpdateFavourite")]
        [InlineData("CustomerContractMessageThread")]
        [InlineData("CustomerGTMessageThread")]
        [InlineData("CustomerQuoteMessageThread")]
        [InlineData("NSQDiscussionMessageThread")]
        [InlineData("NetworkPartnerGTMessageThread")]
        [InlineData("NwpOpportunityMessageThread")]
        [InlineData("NwpPortfolioMessageThread")]
        [InlineData("IsBlankAdmin")]
        [InlineData("TemporaryProfileUpdateRequest")]
        public void ValidatorsThatAcceptEveryRecord(string validator)
        {
            // Each validator here passes a signed-out, Person-typed record holding only an ItemId.
            Assert.Empty(Errors(validator, """{ "ItemId": "p-1" }""", type: "Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person", user: null));
        }

        [Fact]
        public void ForbiddenTagRejectsEveryRecord()
        {
            Assert.Equal(new[] { "This tag is forbidden to use" }, Errors("ForbiddenTagValidator", """{ "ItemId": "p-1" }""", type: "Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person"));
        }

        [Fact]
        public void ThreadForRMRejectsConnectionsOnly()
        {
            // Against an empty store the Connection fails because its Post is absent, while a
            // Person record passes.
            Assert.Equal(new[] { "Post Must exist" }, Errors("ThreadForRMTagValidator", NewConnection, type: "Connection"));
            Assert.Empty(Errors("ThreadForRMTagValidator", """{ "ItemId": "p-1" }""", type: "Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person"));
        }

        [Fact]
        public void ConnectionIsNewSignedInAndBetweenTwoRecords()
        {
            Assert.Empty(Errors("ConnectionTagValidator", NewConnection, Store, type: "Connection"));
            // Pointing the new connection at post-1 matches the stored parent and child, so it
            // already exists.
            Assert.Equal(new[] { "Connection already exists" }, Errors("ConnectionTagValidator", NewConnection.Replace("post-2", "post-1"), Store, type: "Connection"));
            Assert.Equal(new[] { "You are not LoggedIn user" }, Errors("ConnectionTagValidator", NewConnection, Store, user: null, type: "Connection"));
            // A child id equal to the parent id fails even though the entity names still differ.
            Assert.Equal(new[] { "Parent and child id are same" }, Errors("ConnectionTagValidator", NewConnection.Replace("post-2", "p-1"), Store, type: "Connection"));
        }

        [Fact]
        public void WishlistNeedsTheUserAndABusinessFileOfAFile()
        {
            const string wish = """{ "ParentEntityName": "User", "ParentEntityID": "u-1", "ChildEntityName": "BusinessFile", "ChildEntityID": "bf-1" }""";
            const string store = """
                { "User": [ { "ItemId": "u-1" } ], "BusinessFile": [ { "ItemId": "bf-1", "Tags": ["Business-File"] } ],
                  "Connection": [ { "Tags": ["Business-File-Of-File"], "ParentEntityName": "File", "ParentEntityID": "f-1", "ChildEntityName": "BusinessFile", "ChildEntityID": "bf-1" } ] }
                """;
            Assert.Empty(Errors("TBVTemplate", wish, store, type: "Connection"));
            // Signed in as u-2 while the parent user is u-1 fails the login check, so the
            // signed-in user must be the wishlist owner.
            Assert.Equal(new[] { "User Must Be logged in" }, Errors("TBVTemplate", wish, store, user: "u-2", type: "Connection"));
            // Business file bf-2 is neither stored with its tag nor linked to a File, which gives
            // two messages.
            Assert.Equal(new[] { "BusinessFile Must exist with tag \"Business-File\"", "Business file does not have a corresponding file with tag \"Business-File-Of-File\"" },
                Errors("TBVTemplate", wish.Replace("bf-1", "bf-2"), store, type: "Connection"));
            // Prepends an existing wishlist connection for u-1 and bf-1 to the store, so the same
            // wish is a duplicate.
            var wished = store.Replace("\"Connection\": [", """ "Connection": [ { "Tags": ["File-In-User-Wishlist"], "ParentEntityName": "User", "ParentEntityID": "u-1", "ChildEntityName": "BusinessFile", "ChildEntityID": "bf-1" }, """);
            Assert.Equal(new[] { "Connection already exists" }, Errors("TBVTemplate", wish, wished, type: "Connection"));
        }
    }
}
