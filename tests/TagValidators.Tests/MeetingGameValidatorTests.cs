/*
 * Checks the meeting, game and link validators through Host, mostly against one shared store whose
 * records carry the tags the link checks look for. Links are Connection records whose
 * ParentEntityID and ChildEntityID must name suitable stored records. The tests swap ids with
 * Replace to make one end or both fail, and the failing end is shown by which message comes back.
 * The last test calls the feature-permission helper directly, building its own repository and
 * security context instead of going through Host.
 */
using Newtonsoft.Json.Linq;
using ObvaRen.Genesis.Framework.Infrastructure;
using ObvaRen.Genesis.Framework.PDS.TagValidator;
using ObvaRen.TagValidators.TagBasedValidators.DELTA;
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class MeetingGameValidatorTests
    {
        /// <summary>
        /// g-1 carries a game tag and g-2 carries none, so the two differ only by tag. Person p-1
        /// has no tags at all, yet serves as a valid parent below.
        /// </summary>
        const string Store = """
            { "Game": [ { "ItemId": "g-1", "Tags": ["Is-Valid-Game"] }, { "ItemId": "g-2" } ], "Scene": [ { "ItemId": "s-1", "Tags": ["Is-Valid-Scene"] } ],
              "Tournament": [ { "ItemId": "t-1", "Tags": ["Is-Valid-Tournament"] } ], "GameTeam": [ { "ItemId": "tm-1", "Tags": ["Is-Valid-Team"] } ],
              "Person": [ { "ItemId": "p-1" } ], "Verdict": [ { "ItemId": "v-1", "Tags": ["Is-Valid-Verdict"] } ] }
            """;
        /// <summary>
        /// A tournament-to-team link that the link theory reuses by replacing t-1 and tm-1 with
        /// each case's parent and child ids.
        /// </summary>
        const string Link = """{ "ItemId": "c-1", "ParentEntityID": "t-1", "ChildEntityID": "tm-1" }""";

        [Theory]
        [InlineData("IsValidMeasure", "Measure", "MeasureName", "Measure Name is Required.")]
        [InlineData("IsValidMinute", "Minute", "MinuteTitle", "Minute Title is Required.")]
        [InlineData("IsValidProtocol", "Protocol", "ProtocolName", "Protocol Name is Required.")]
        public void MeetingRecordsNeedASignedInUserAndAName(string validator, string type, string field, string message)
        {
            var record = $$"""{ "ItemId": "m-1", "{{field}}": "Budget" }""";
            Assert.Empty(Errors(validator, record, type: type));
            Assert.Equal(new[] { message }, Errors(validator, record.Replace("Budget", ""), type: type));
            // Signed out with no name field gives the login message first, then the name message.
            Assert.Equal(new[] { "You are not LoggedIn user", message }, Errors(validator, """{ "ItemId": "m-1" }""", user: null, type: type));
            // With type Connection the same signed-out record yields nothing, so these checks are
            // not applied to that type.
            Assert.Empty(Errors(validator, record, user: null, type: "Connection"));
        }

        [Theory]
        [InlineData("IsValidTeam", "GameTeam", "TeamName", "PELROMEX.TEAM.INVALID")]
        [InlineData("IsValidTournament", "Tournament", "Name", "PELROMEX.TOURNAMENT.INVALID")]
        [InlineData("IsValidVerdict", "Verdict", "VerdictType", "PELROMEX.VERDICT.INVALID")]
        public void GameRecordsNeedANameThatIsNotBlank(string validator, string type, string field, string message)
        {
            Assert.Empty(Errors(validator, $$"""{ "{{field}}": "Reds" }""", type: type));
            Assert.Equal(new[] { message }, Errors(validator, $$"""{ "{{field}}": "  " }""", type: type));
            // An empty record fails on the missing field, and the failure's PropertyName is the
            // field's own name.
            Assert.Equal(new[] { field }, Run(validator, "{}", type: type).Errors.Select(e => e.PropertyName));
        }

        [Fact]
        public void SceneOfGameNeedsAValidGameAndScene()
        {
            const string link = """{ "ItemId": "c-1", "ParentEntityID": "g-1", "ChildEntityID": "s-1" }""";
            Assert.Empty(Errors("IsValidSceneOfGame", link, Store, type: "Connection"));
            // Untagged g-2 and absent s-2 fail both ends, with the parent message before the child
            // message.
            Assert.Equal(new[] { "Invalid Parent", "Invalid Child" }, Errors("IsValidSceneOfGame", link.Replace("g-1", "g-2").Replace("s-1", "s-2"), Store, type: "Connection"));
        }

        [Theory]
        [InlineData("IsValidTeamOfTournament", "t-1", "tm-1")]
        [InlineData("IsValidVerdictOfPerson", "p-1", "v-1")]
        [InlineData("IsValidVerdictOfScene", "s-1", "v-1")]
        public void LinksNeedAValidParentAndChild(string validator, string parent, string child)
        {
            var link = Link.Replace("t-1", parent).Replace("tm-1", child);
            Assert.Empty(Errors(validator, link, Store, type: "Connection"));
            // Putting the child id in the parent slot makes both ends the child id. Only the
            // parent check fails, so each end is checked against its own kind.
            Assert.Equal(new[] { "Invalid Parent" }, Errors(validator, link.Replace(parent, child), Store, type: "Connection"));
            Assert.Equal(new[] { "Invalid Child" }, Errors(validator, link.Replace(child, parent), Store, type: "Connection"));
        }

        [Fact]
        public void DistanceRecordNeedsBothEndsWithCoordinatesAndAddress()
        {
            const string record = """{ "LocationFrom": { "Lat": 52.5, "Lng": 13.4, "Address": "A" }, "LocationTo": { "Lat": 48.1, "Lng": 11.6, "Address": "B" } }""";
            Assert.Empty(Errors("DistanceRecordTagValidator", record));
            // A Lng of 0 counts as missing, and so does an Address of a single space.
            Assert.Equal(new[] { "LocationFrom.Lng is required", "LocationTo.Address is required" },
                Errors("DistanceRecordTagValidator", record.Replace("13.4", "0").Replace("\"B\"", "\" \"")));
            // A missing LocationFrom gives one message for the whole object rather than one per
            // field.
            Assert.Equal(new[] { "LocationFrom is required" }, Errors("DistanceRecordTagValidator", """{ "LocationTo": { "Lat": 1, "Lng": 1, "Address": "B" } }"""));
        }

        [Fact]
        public void FeaturePermissionNeedsARowForOneOfTheUsersRoles()
        {
            // Wraps the store JSON in the in-memory repositories, because the helper takes a
            // repository and a security context rather than JSON text.
            var store = new InMemoryRepository(new InMemoryValidationRepository(JObject.Parse("""
                { "AppFeatureRolePermissionSetting": [ { "FeatureKey": "distance", "RoleKey": "admin" }, { "FeatureKey": "report", "RoleKey": "user" } ] }
                """)));
            bool Has(string feature, params string[] roles) =>
                DeltaTagValidatorHelper.HasFeaturePermission(feature, new SecurityContextProvider(new SecurityContext { UserId = "u-1", Roles = roles }), store);
            Assert.True(Has("distance", "user", "admin"));
            // Permission needs a row whose FeatureKey and RoleKey match one of the user's roles.
            // No roles, or an unknown feature, always gives false.
            Assert.False(Has("distance", "user"));
            Assert.False(Has("distance"));
            Assert.False(Has("unknown", "admin"));
        }
    }
}
