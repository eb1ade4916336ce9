/*
 * Tests the workflow-form validators through Host, many of them with a type argument of EntityBase
 * or a full entity type name. Most form text fields are optional and capped at 250 characters.
 * Other tests cover fields checked only under a status, mode or flag, checks that stop at the
 * first failure per field, the vehicle-insurance forms, and investment bonds whose dates are
 * computed from today.
 */
using Xunit;
using static TagValidators.Tests.Host;

namespace TagValidators.Tests
{
    public class WorkflowFormValidatorTests
    {
        /// <summary>
        /// 251 characters, one over the common cap. Long[..250] is the longest accepted value.
        /// </summary>
        static readonly string Long = new string('x', 251);
        const string LorraNoBond = "Dalsalix.Zalvalor.Entities.PrimaryEntities.LorraNo.InvestmentBond";

        /// <summary>
        /// Builds a record with ItemId f-1 and one string field. For example, Field("PHAeMail",
        /// "x") gives { "ItemId": "f-1", "PHAeMail": "x" }.
        /// </summary>
        static string Field(string name, string value) => $$"""{ "ItemId": "f-1", "{{name}}": "{{value}}" }""";

        /// <summary>
        /// type is null for form validators run without one and EntityBase for the activity
        /// validators. The expected wording differs between validators, so each row carries its own
        /// message.
        /// </summary>
        [Theory]
        [InlineData("AdditionalContributionTagValidator", null, "ContributiionAmount", "Maximum character limit exceeded.")]
        [InlineData("AdditionalPremiumIdentityOfThePolicyholderActivityTagValidator", "EntityBase", "AdditionalTINAndTaxResidenceCountry", "Maximum digit exceeded.")]
        [InlineData("AlphaPlusJointSupplementaryFormHNomineeTagValidator", null, "FourthNomineeShare", "Maximum character limit exceeded.")]
        [InlineData("AlphaPlusJointSupplementaryFormHTrusteeTagValidator", null, "SecondTrusteeCompanyName", "Maximum character limit exceeded.")]
        [InlineData("SgChangeOfInvestmentStrategyTagValidator", null, "ProposedInvestmentStrategyOptionDetails", "Maximum character limit exceeded.")]
        [InlineData("SgSurrenderTagValidator", null, "SurrIBANAccountNumber", "Maximum character limit exceeded.")]
        [InlineData("SgSurrenderIdentificationTagValidator", null, "IdentifyfirstPolicyHolderUniqueNo", "Maximum character exceeded.")]
        [InlineData("SgSurrenderSurrenderTagValidator", null, "SurrIBANAccountNumber", "Maximum character exceeded.")]
        [InlineData("SupplementaryFormINomineeTagValidator", null, "NomineeFirstWitnessName", "Maximum character exceeded.")]
        [InlineData("IntermediaryDeclarationTagValidator", null, "IntermediaryFollowingInfo", "Maximum character exceeded.")]
        [InlineData("AppProcessAuthorisationActivityTagValidator", "EntityBase", "PHAsurname2nd", "Maximum character exceeded.")]
        [InlineData("AppProcessBeneficiaryClauseActivityTagValidator", "EntityBase", "BCPurposeOfTheLoan", "Maximum character exceeded.")]
        public void FormTextFieldsAreOptionalAndCappedAt250Characters(string validator, string type, string field, string message)
        {
            // A record without the field passes, so the field is optional.
            Assert.Empty(Errors(validator, """{ "ItemId": "f-1" }""", type: type));
            // Exactly 250 characters passes.
            Assert.Empty(Errors(validator, Field(field, Long[..250]), type: type));
            // 251 characters gives the row's message once.
            Assert.Equal(new[] { message }, Errors(validator, Field(field, Long), type: type));
        }

        [Fact]
        public void SurrenderReasonHasItsOwnLimitOnTheSurrenderStep()
        {
            // On the surrender step, the reason field is not held to 250: a 251-character value
            // passes.
            Assert.Empty(Errors("SgSurrenderSurrenderTagValidator", Field("SurrReasonForSurrender", Long)));
            // The surrender-step reason fails at 5001 characters.
            Assert.Equal(new[] { "Maximum character exceeded." }, Errors("SgSurrenderSurrenderTagValidator", Field("SurrReasonForSurrender", new string('x', 5001))));
            // The identification step does not check the reason field at all.
            Assert.Empty(Errors("SgSurrenderIdentificationTagValidator", Field("SurrReasonForSurrender", new string('x', 5001))));
        }

        [Fact]
        public void AdditionalPremiumIsShortAndPositive()
        {
            Assert.Empty(Errors("AdditionalPremiumActivityTagValidator", Field("PremiumAmount", "1500"), type: "EntityBase"));
            // -12345678901234567 breaks both the digit limit and positivity, reported in that
            // order.
            Assert.Equal(new[] { "Maximum digit exceeded.", "Premium amount should be positive." },
                Errors("AdditionalPremiumActivityTagValidator", Field("PremiumAmount", "-12345678901234567"), type: "EntityBase"));
        }

        [Fact]
        public void AllocationFundsAreCheckedByTheirModeWhenTheirStatusIsSet()
        {
            // Both fund groups have status true. The dedicated funds use PERCENT mode and the euro
            // secure fund uses AMOUNT mode.
            const string form = """
                { "OneOrMoreDedicatedFundStatus": true, "OneOrMoreDedicatedFundPercentOrAmount": "PERCENT", "FirstDedicatedFundValue": "60", "ThirdDedicatedFundValue": "40",
                  "EvbeRoEuroSecureStatus": true, "EvbeRoEuroSecurePercentOrAmount": "AMOUNT", "EvbeRoEuroSecureValue": "1000" }
                """;
            Assert.Empty(Errors("AllocationAndDistributionActivityTagValidator", form, type: "EntityBase"));
            // 140 is outside the percent range and -5 is a negative amount, giving one message per
            // field.
            Assert.Equal(new[] { "ThirdDedicatedFundValue is invalid", "EvbeRoEuroSecureValue is invalid" },
                Errors("AllocationAndDistributionActivityTagValidator", form.Replace("\"40\"", "\"140\"").Replace("\"1000\"", "\"-5\""), type: "EntityBase"));
            // In AMOUNT mode, 140 passes, so the allowed range follows the mode.
            Assert.Empty(Errors("AllocationAndDistributionActivityTagValidator", form.Replace("\"40\"", "\"140\"").Replace("PERCENT", "AMOUNT"), type: "EntityBase"));
            // Replace turns both statuses false, and then 140 is not checked at all.
            Assert.Empty(Errors("AllocationAndDistributionActivityTagValidator", form.Replace("true", "false").Replace("\"40\"", "\"140\""), type: "EntityBase"));
        }

        [Fact]
        public void AllocationContactsNeedAPhoneAndEmailFormat()
        {
            const string form = """{ "PAFinancialManagerName": "Alpha AM", "PACustodianBankContactPersonFax": "+352-123456", "PAFinancialManagerContactPersonEmail": "desk@alpha.lu" }""";
            Assert.Empty(Errors("AppProcessAllocationActivityTagValidator", form, type: "EntityBase"));
            // A space instead of a dash fails the fax format, and "(at)" fails the email format.
            Assert.Equal(new[] { "Invalid Phone Number.", "Invalid email address." },
                Errors("AppProcessAllocationActivityTagValidator", form.Replace("+352-123456", "+352 123456").Replace("@", "(at)"), type: "EntityBase"));
        }

        [Fact]
        public void AuthorisedPersonPhoneIsCheckedForFormatAndLengthApart()
        {
            // The second authorised person's telephone with a dash passes.
            Assert.Empty(Errors("AppProcessAuthorisationActivityTagValidator", Field("PHAtelephone2nd", "+49-301234567"), type: "EntityBase"));
            // 51 digits report only the digit limit, so length is checked separately from the
            // phone format.
            Assert.Equal(new[] { "Maximum digit exceeded." }, Errors("AppProcessAuthorisationActivityTagValidator", Field("PHAtelephone", new string('1', 51)), type: "EntityBase"));
            // An address without @ fails the email check.
            Assert.Equal(new[] { "Invalid email address." }, Errors("AppProcessAuthorisationActivityTagValidator", Field("PHAeMail", "eva.m.mail.de"), type: "EntityBase"));
        }

        [Fact]
        public void BeneficiariesWithASpecificIdentityAreCheckedUpToTheLastOneAdded()
        {
            // The form fills the first, second and third beneficiary percentages, but only one
            // "add another" flag is YES, so the third value of 150 is not checked yet.
            const string form = """
                { "BCSpecificBeneficiary": true, "BCFirstBeneficiaryPercentage": "50", "BCFirstBeneficiaryBirthOrIncorporationDate": "1970-05-01",
                  "BCAddAnotherBeneficiary": "YES", "BCFirstBeneficiaryPercentage2nd": "50", "BCFirstBeneficiaryPercentage3rd": "150" }
                """;
            Assert.Empty(Errors("AppProcessBeneficiaryClauseActivityTagValidator", form, type: "EntityBase"));
            // Adding the second flag brings the third beneficiary into the checks, and 150 fails
            // the percent range.
            Assert.Equal(new[] { "Percent should be 0 to 100." },
                Errors("AppProcessBeneficiaryClauseActivityTagValidator", form.Replace("\"YES\"", "\"YES\", \"BCAddAnotherBeneficiary2nd\": \"YES\""), type: "EntityBase"));
            // Setting BCProfessionalOrigin alongside BCSpecificBeneficiary gives "Select only
            // one." instead of the percent checks.
            Assert.Equal(new[] { "Select only one." },
                Errors("AppProcessBeneficiaryClauseActivityTagValidator", form.Replace("{", """{ "BCProfessionalOrigin": true, """), type: "EntityBase"));
            // With only professional origin selected, percentages of 150 are not checked.
            Assert.Empty(Errors("AppProcessBeneficiaryClauseActivityTagValidator", form.Replace("\"50\"", "\"150\"").Replace("\"BCSpecificBeneficiary\": true", "\"BCProfessionalOrigin\": true"), type: "EntityBase"));
        }

        [Fact]
        public void ChargesNeedOneAssetCategoryWithBothBounds()
        {
            const string form = """{ "PCFinancialManagementChargePercentage": "1.5", "PCBondMinPercentage": "10", "PCBondMaxPercentage": "40" }""";
            Assert.Empty(Errors("AppProcessChargesActivityTagValidator", form, type: "EntityBase"));
            // 101 fails the percent range. Renaming the bond maximum to a cash maximum leaves no
            // category with both a min and a max, so the category message follows.
            Assert.Equal(new[] { "Percent should be 0 to 100.", "Please fill at least one asset catagory." },
                Errors("AppProcessChargesActivityTagValidator", form.Replace("1.5", "101").Replace("\"PCBondMaxPercentage\"", "\"PCCashMaxPercentage\""), type: "EntityBase"));
        }

        [Fact]
        public void IntermediaryContactsStopAtTheFirstFailedCheck()
        {
            const string form = """{ "IntermediaryNumber": "IM-2041", "IntermediaryEmail": "weber@agency.de", "SecondIntermediaryCustodianBankTelephone": "+49 30 1234567" }""";
            Assert.Empty(Errors("IntermediaryDeclarationTagValidator", form));
            // The long email gives only the format message and 12-34 gives only the phone message,
            // because each field's checks stop at the first failure.
            Assert.Equal(new[] { "Invalid email address.", "Invalid Phone Number." },
                Errors("IntermediaryDeclarationTagValidator", form.Replace("weber@agency.de", "weber-" + Long).Replace("+49 30 1234567", "12-34")));
            // A 51-digit manager number gives the character-limit message.
            Assert.Equal(new[] { "Maximum character exceeded." }, Errors("IntermediaryDeclarationTagValidator", Field("FirstIntermediaryCustodianBankManagerNumber", new string('9', 51))));
        }

        [Fact]
        public void VehiclePolicyDatesAndPremiumFollowThePolicyType()
        {
            const string form = """
                { "PolicyNumber": "KFZ-2024-77", "Insurance": "Allianz", "PaymentFrequency": "yearly", "PolicyType": "new application", "Premium": 480.5,
                  "ContractStartDate": "2025-01-01T00:00:00", "NewContractStartDate": "1850-01-01T00:00:00" }
                """;
            // In a new application, the far-past NewContractStartDate is not checked.
            Assert.Empty(Errors("IsANLIVehiclePolicyDetailsActivity", form));
            // A one-character policy number, a null premium and a contract start moved into the
            // far past each add one message, in this order.
            Assert.Equal(new[] { "ERR_MSG_MIN_LENGTH_TWO", "ERR_MSG_REQUIRED", "ERR_MSG_VALID_DATE" },
                Errors("IsANLIVehiclePolicyDetailsActivity", form.Replace("KFZ-2024-77", "K").Replace("\"Premium\": 480.5", "\"Premium\": null").Replace("2025", "1850")));
            // Under "change policy", the NewContractStartDate is checked and fails, so which date
            // is checked follows PolicyType.
            Assert.Equal(new[] { "ERR_MSG_VALID_DATE" }, Errors("IsANLIVehiclePolicyDetailsActivity", form.Replace("new application", "change policy")));
        }

        [Fact]
        public void VehicleClientNeedsNamesAndARepresentative()
        {
            const string form = """
                { "FirstName": "Jonas", "LastName": "Keller", "Citizenship": "DE", "RepresentativeFirstName": "Mia", "RepresentativeLastName": "Keller",
                  "RepresentativeStreet": "Hauptstr. 5", "RepresentativePostalCode": "10115", "RepresentativePlace": "Berlin",
                  "RepresentativeEmail": "mia@keller.de", "RepresentativePhoneNumber": "+4930123456" }
                """;
            Assert.Empty(Errors("IsANonLifeInsureVehicleClientDetailsActivity", form));
            // An empty citizenship, an email without @ and a two-character FirstTimePassword give
            // three messages in that order.
            Assert.Equal(new[] { "ERR_MSG_REQUIRED", "ERR_MSG_EMAIL", "ERR_MSG_MIN_LENGTH_THREE" },
                Errors("IsANonLifeInsureVehicleClientDetailsActivity", form.Replace("\"DE\"", "\"\"").Replace("mia@keller.de", "mia.keller.de").Replace("{", """{ "FirstTimePassword": "ab", """)));
        }

        [Fact]
        public void TrusteeBirthDateMustBeInThePast()
        {
            Assert.Empty(Errors("AlphaPlusJointSupplementaryFormHTrusteeTagValidator", Field("FirstTrusteeDOB", "1980-04-02T00:00:00")));
            // A birth date of tomorrow fails with the generic limit wording.
            Assert.Equal(new[] { "Maximum character limit exceeded." },
                Errors("AlphaPlusJointSupplementaryFormHTrusteeTagValidator", Field("SecondTrusteeDOB", DateTime.Today.AddDays(1).ToString("s"))));
            // A future date on either birth-date field is reported under that field's own property
            // name.
            foreach (var dob in new[] { "FirstTrusteeDOB", "SecondTrusteeDOB" })
                Assert.Equal(dob, Run("AlphaPlusJointSupplementaryFormHTrusteeTagValidator", Field(dob, "2999-01-01T00:00:00")).Errors.Single().PropertyName);
        }

        [Fact]
        public void InvestmentValuesDatesAndTextsAreInRange()
        {
            const string investment = """
                { "ItemId": "inv-1", "Title": "World equity fund", "Status": 1, "Payment": 250, "CurrentValue": 12000, "InvestmentAmount": -10000,
                  "Notes": "Monthly savings plan", "ParticipatingFund": ["MSCI World"], "InvestmentStartDate": "2020-03-01T00:00:00" }
                """;
            // A negative InvestmentAmount is accepted while it stays within its minimum.
            Assert.Empty(Errors("IsAInvestment", investment));
            // -100000000 is below the eight-digit minimum, -1 is below zero for CurrentValue, p-1
            // is not a valid id, and "short" is under ten characters.
            Assert.Equal(new[] { "ERR_MSG_MIN_VALUE_MINUS_EIGHT_DIGIT", "ERR_MSG_MINIMUM_VALUE_ZERO", "ERR_MSG_INVALID_ID", "ERR_MSG_MIN_LENGTH_TEN" },
                Errors("IsAInvestment", investment.Replace("-10000", "-100000000").Replace("12000", "-1").Replace("Monthly savings plan", "short").Replace("{", """{ "PersonId": "p-1", """)));
        }

        [Fact]
        public void InvestmentAmountIsNotNegativeOnInvestmentsOnly()
        {
            const string investment = "Dalsalix.Zalvalor.Entities.PrimaryEntities.LorraNo.Investment";
            // Zero is allowed for an investment amount.
            Assert.Empty(Errors("IsAnInvestmentTagValidator", """{ "Amount": 0 }""", type: investment));
            Assert.Equal(new[] { "BONDS.VALIDATORS.AMOUNT" }, Errors("IsAnInvestmentTagValidator", """{ "Amount": -1 }""", type: investment));
            // The same -1 under a person type gives no message, so the amount rule applies only to
            // the investment type.
            Assert.Empty(Errors("IsAnInvestmentTagValidator", """{ "Amount": -1 }""", type: "Dalsalix.Ecap.Entities.PrimaryEntities.PlatformDataService.Person"));
        }

        [Fact]
        public void BondToSaveNeedsAnItemId()
        {
            const string bond = "Dalsalix.Ecap.Entities.PrimaryEntities.CreditWorld.InvestmentBond";
            Assert.Empty(Errors("IsInvestmentBondForSave", """{ "ItemId": "b-1" }""", type: bond));
            // An ItemId of only a space counts as missing.
            Assert.Equal(new[] { "BONDS.VALIDATORS.ITEM_ID" }, Errors("IsInvestmentBondForSave", """{ "ItemId": " " }""", type: bond));
        }

        [Fact]
        public void BondDatesFollowTheSubscriptionAndVolumeIsAtLeast50000()
        {
            // Gives today plus the given months in sortable form, so the dates stay relative to
            // the test run.
            string Date(int months) => DateTime.Today.AddMonths(months).ToString("s");
            string bond = $$"""
                { "CompanyName": "Solar GmbH", "Adress": "Sonnenweg 1, Hamburg", "FinancingPurpose": "New plant", "Rating": 5, "FinancingVolume": 50000,
                  "EndOfSubscriptionDate": "{{Date(6)}}", "IndicativeStartDate": "{{Date(7)}}", "IndicativeEndDate": "{{Date(60)}}" }
                """;
            // The subscription ends in 6 months and the indicative span runs from 7 to 60 months.
            // The volume of 50000 sits exactly on the minimum.
            Assert.Empty(Errors("IsAnInvestmentBondTagValidator", bond, type: LorraNoBond));
            // A start before the subscription end, an end before the start, rating 6 and a volume
            // one below 50000 give four messages in this order.
            Assert.Equal(new[] { "BONDS.VALIDATORS.INDICATIVE_START_DATE", "BONDS.VALIDATORS.INDICATIVE_END_DATE", "BONDS.VALIDATORS.RATING", "BONDS.VALIDATORS.FINANCING_VOLUME" },
                Errors("IsAnInvestmentBondTagValidator", bond.Replace(Date(7), Date(5)).Replace(Date(60), Date(4)).Replace("\"Rating\": 5", "\"Rating\": 6").Replace("50000", "49999"), type: LorraNoBond));
            // An empty object reports the required bond fields in rule order, with
            // FINANCING_VOLUME before FINANCING_PURPOSE. The absent indicative dates add no
            // message.
            Assert.Equal(new[] { "BONDS.VALIDATORS.COMPANY_NAME", "BONDS.VALIDATORS.COMPANY_ADDRESS", "BONDS.VALIDATORS.END_OF_SUBSCRIPTION_DATE", "BONDS.VALIDATORS.FINANCING_VOLUME", "BONDS.VALIDATORS.FINANCING_PURPOSE" },
                Errors("IsAnInvestmentBondTagValidator", "{}", type: LorraNoBond));
        }
    }
}
