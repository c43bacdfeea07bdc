/*
 * Holds compile-time string constants for a proposal questionnaire, plus four database connection
 * names. Most entries come in triples: a question text, an answer value and a question id. The
 * triples are grouped by form section: declaration, public liability, fireworks, employer
 * liability, cancellation, property, claims and prize. Some answer constants hold "Yes" or "No",
 * while others hold a referral message. Ids repeat across triples, so an id alone does not pick
 * out one constant. Because every member is const, its value is inlined into any code compiled
 * against it, including other assemblies, so changing a value means rebuilding those callers.
 */
using System;
using System.Net.NetworkInformation;
using System.Text.RegularExpressions;


namespace HoleInOneCommon.Utils
{
    /// <summary>
    /// The class is not declared static, but each member is a const and so implicitly static.
    /// Members are read through the type name, and an instance would carry no state.
    /// </summary>
    public class ProgConstants
    {
        /// <summary>
        /// These four values are names, not connection strings: none holds a server, database or
        /// credentials. Each SSL entry pairs with its plain entry by suffix, e.g.
        /// HoleInOneDbConnection with HoleInOneDbConnectionSSL.
        /// </summary>
        public const string HoleInOneDbConnection = "HoleInOneSqlServer";
        public const string HoleInOneWebDbConnection = "HoleInOneWebSqlServer";
        public const string HoleInOneDbConnectionSSL = "HoleInOneSqlServerSSL";
        public const string HoleInOneWebDbConnectionSSL = "HoleInOneWebSqlServerSSL";
        //Decleration Questions and Answers
        public const string Question19 = "1.9: Insured Country";
        public const string Answer19 = "";
        public const string QuestionId19 = "1.9";

        /// <summary>
        /// The id is the text before the colon, e.g. "2.1" from "2.1: Event Type". Most later
        /// numbered triples follow this pattern, with the exceptions noted further down.
        /// </summary>
        public const string Question21 = "2.1: Event Type";
        public const string Answer21 = "Other";

        public const string QuestionId21 = "2.1";

        /// <summary>
        /// The question text ends with a trailing space, so an exact string comparison against it
        /// must include that space.
        /// </summary>
        public const string Question27h = "2.7h: What Country will your Event take place in (Event Location Country)? ";
        public const string Answer27h = "";
        public const string QuestionId27h = "2.7h";
        //Event Type Group Questions and Answers
        public const string QuestionPublicliabilityGroup = "Public Liability";
        /// <summary>
        /// Group triples use the section name as both question and id, and the answer is a referral
        /// message rather than Yes or No. The employer liability, cancellation, property and prize
        /// groups repeat this answer word for word.
        /// </summary>
        public const string AnswerPublicliabilityGroup = "Your quotation will be referred to underwriter because of the selected Event type.";
        public const string QuestionIdPublicliabilityGroup = "Public Liability";

        //Public Liability Section Questions and Answers

        public const string Question31 = "3.1";
        /// <summary>
        /// Question31 holds only the bare id "3.1", with no wording, and its answer is a referral
        /// message about the public liability sum assured. QuestionIdNoOfRounds in the prize
        /// section also uses "3.1".
        /// </summary>
        public const string Answer31 = "Your quotation will be referred to underwriter because of selected sum assured in Public liability";
        public const string QuestionId31 = "3.1";

        public const string Question35b = "3.5b: Will the Motorised Activities be static at all times whilst members of the Public are in attendance at the event?";
        public const string Answer35b = "No";
        public const string QuestionId35b = "3.5b";

        public const string Question36b = "3.6b: What will the capacity of the Seating be?";
        /// <summary>
        /// The answer here is a referral message about seating capacity, not a Yes/No value, while
        /// FireworkAnswer36b, the fireworks copy of 3.6b, holds "No".
        /// </summary>
        public const string Answer36b = "Your quotation will be referred to underewriter because seating capacity has exceed the seating limit.";
        public const string QuestionId36b = "3.6b";

        public const string Question36c = "3.6C: Will the structure be inspected by a Local Authority Surveyor?";
        public const string Answer36c = "No";
        /// <summary>
        /// The id is lowercase "3.6c" while the question text begins "3.6C:", so the text prefix
        /// and the id differ in case.
        /// </summary>
        public const string QuestionId36c = "3.6c";

        public const string Question37 = "3.7: If you have answered Yes to Question 3.3, 3.4, 3.5 or 3.6 are they being supplied by 3rd Party Suppliers or Contractors with their own Public Liability to the equal or greater value to the level requested above?";
        public const string Answer37 = "No";
        public const string QuestionId37 = "3.7";

        /// <summary>
        /// This triple shares id "3.7" with Question37 but has different wording, so only the
        /// constant names tell the two apart. The text contains HTML line breaks ("&lt;br/&gt;"),
        /// so it is markup rather than plain text.
        /// </summary>
        public const string QuestionSubjectToQuestion37 = "3.7: On the proposal form you answered “Unknown” to Question 3.7 in respect of whether 3rd party Suppliers or Contractors have Public Liability to the equal or great value to that which you have requested.<br/><br/> Before you can proceed to cover you must confirm that you have checked with these Suppliers or Contractors and they have confirmed the required insurance to be in place.";
        public const string AnswerSubjectToQuestion37 = "No";
        public const string QuestionIdSubjectToQuestion37 = "3.7";


        public const string Question38 = "3.8: Will there be any Celebrities at your Event?";
        public const string Answer38 = "Yes";
        public const string QuestionId38 = "3.8";

        //Fireworks and Bonfire Questions and Answers
        public const string Question39 = "3.9: Will you be using a 3rd party Fireworks Display Company to run the Fireworks Display or will you be running the Display (including setting up and setting off the fireworks) yourself?";
        public const string Answer39 = "No";
        public const string QuestionId39 = "3.9";

        /// <summary>
        /// This first fireworks set overlaps the Firework-prefixed set below: ids 3.9a, 3.9b, 3.9c,
        /// 3.9e, 3.9g and 3.9h appear in both. Under the same id the questions can differ in
        /// meaning. For example, 3.9e here asks about regulations but below asks about firework
        /// category, and 3.9g asks about first aid here but about a risk assessment below.
        /// </summary>
        public const string Question39a = "3.9a: Has the firer attended and actually launched fireworks at a least one fireworls display in the last two years?";
        public const string Answer39a = "No";
        public const string QuestionId39a = "3.9a";

        public const string Question39b = "3.9b: Has the firer attended a recognised Public Fireworks Display Safety Course within the last 5-years?";
        public const string Answer39b = "No";
        public const string QuestionId39b = "3.9b";

        public const string Question39c = "3.9c: Has the firer ever had a claim made against them, a co organsier or committee member for an event they have been associated with or had any special terms imposed or insurance declined in the past relating to events or fireworks only?";
        public const string Answer39c = "Yes";
        public const string QuestionId39c = "3.9c";

        public const string Question39e = "3.9e: Have you and all of the read and agreed to adhere to the DTI regulations?";
        public const string Answer39e = "No";
        public const string QuestionId39e = "3.9e";

        /// <summary>
        /// This constant is declared before Question39g even though its suffix comes later.
        /// Declaration order has no effect on const members.
        /// </summary>
        public const string Question39h = "3.9h: Are you using Category 3 fireworks or below that conform to BS7114 safety standards?";
        public const string Answer39h = "No";
        public const string QuestionId39h = "3.9h";

        public const string Question39g = "3.9g: Will suitable First Aid be provided?";
        public const string Answer39g = "No";
        public const string QuestionId39g = "3.9g";


        /// <summary>
        /// The stallholder and exhibitor variants share id "3.2b" and answer "Yes". They differ
        /// only in the stand-size threshold in the text: 20 versus 40 square metres.
        /// </summary>
        public const string Question32Stallholder = "3.2b: Is your stand greater than 20m/sq ?";
        public const string Answer32Stallholder = "Yes";
        public const string QuestionId32Stallholder = "3.2b";

        public const string Question32Exhibitor = "3.2b: Is your stand greater than 40m/sq ?";
        public const string Answer32Exhibitor = "Yes";
        public const string QuestionId32Exhibitor = "3.2b";



        /// <summary>
        /// The id constant here starts with Id rather than QuestionId, so its name breaks the
        /// naming pattern the other triples follow. Its answer is "No", like most Yes/No answers in
        /// the fireworks and liability sections.
        /// </summary>
        public const string PublicLiabilityImportantNotice = "3.0: Important notice: this Contract of Insurance does not cover any loss directly or indirectly from any Communicable Disease or Covid-19 or the fear or threat of Communicable Disease or Covid-19 or with any action taken in controlling, preventing, suppressing or in any way relating to any Communicable Disease or Covid-19";
        public const string AnswerPublicLiabilityImportantNotice = "No";
        public const string IdPublicLiabilityImportantNotice = "3.0";

        /// <summary>
        /// In this lowercase-named triple the answer is "no" in lowercase, so a case-sensitive
        /// comparison with "No" does not match it.
        /// </summary>
        public const string fireworkQuestion39a = "3.9a: please confirm that the professional firework display company have their own public liability insurance to the equal or greater value to the level requested above?";

        public const string fireworkAnswer39a = "no";

        public const string fireworkQuestionid39a = "3.9a";



        /// <summary>
        /// This is the third constant carrying id "3.9a", after QuestionId39a and
        /// fireworkQuestionid39a. The "ba" suffix appears only in the constant name, not in the id
        /// or the text.
        /// </summary>
        public const string FireworkQuestion39ba = "3.9a: Has the ‘firer’ Attended and actually launched fireworks at, at least 1 fireworks display in the last 2 years?";
        public const string FireworkAnswer39ba = "No";

        public const string FireworkQuestionId39ba = "3.9a";

        public const string FireworkQuestion39b = "3.9b: Has the ‘firer’ attended a recognised ‘Public Firework Display Safety Course’ within the last 5 years?";
        public const string FireworkAnswer39b = "No";

        public const string FireworkQuestionId39b = "3.9b";

        public const string FireworkQuestion39c = "3.9c:Has the firer ever had a claim made against them, a co-organiser or committee member for an event they have been associated with or had any special terms imposed or insurance declined in the past relating to events or fireworks only? ";
        public const string FireworkAnswer39c = "Yes";

        public const string FireworkQuestionId39c = "3.9c";


        public const string FireworkQuestion39d = "3.9d: Have you and all members of the organizing team read and agreed to adhere to HSE’s “GIVING YOUR OWN FIREWORK DISPLAY” document?";
        public const string FireworkAnswer39d = "No";

        public const string FireworkQuestionId39d = "3.9d";

        public const string FireworkQuestion39e = "3.9e: Are you using category 3 fireworks or below?";
        public const string FireworkAnswer39e = "No";

        public const string FireworkQuestionId39e = "3.9e";


        public const string FireworkQuestion39f = "3.9f: Do the fireworks and fuses conform to EN 15947 safety standards?";
        public const string FireworkAnswer39f = "No";

        public const string FireworkQuestionId39f = "3.9f";

        public const string FireworkQuestion39g = "3.9g: Have you undertaken a risk assessment of the fireworks event? You may be asked to produce this";
        public const string FireworkAnswer39g = "No";

        public const string FireworkQuestionId39g = "3.9g";



        
        /// <summary>
        /// These Firework-prefixed copies of 3.5b to 3.8 repeat the public liability questions
        /// under the same ids. The 3.5b and 3.7 texts match their public liability versions
        /// exactly. 3.6b adds a risk assessment note, and 3.6c and 3.8 differ only in letter case.
        /// </summary>
        public const string FireworkQuestion35b = "3.5b: Will the Motorised Activities be static at all times whilst members of the Public are in attendance at the event?";
        public const string FireworkAnswer35b = "No";

        public const string FireworkQuestionId35b = "3.5b";

        public const string FireworkQuestion36b = "3.6b: What will the capacity of the Seating be? Note:  You must also complete a risk assessment and may be asked to provide this at any time?";
        public const string FireworkAnswer36b = "No";

        public const string FireworkQuestionId36b = "3.6b";

        public const string FireworkQuestion36c = "3.6c: Will the structure be inspected by a Local Authority Surveyor?";
        public const string FireworkAnswer36c = "No";

        public const string FireworkQuestionId36c = "3.6c";

        public const string FireworkQuestion37 = "3.7: If you have answered Yes to Question 3.3, 3.4, 3.5 or 3.6 are they being supplied by 3rd Party Suppliers or Contractors with their own Public Liability to the equal or greater value to the level requested above?";
        public const string FireworkAnswer37 = "No";

        public const string FireworkQuestionId37 = "3.7";


        public const string FireworkQuestion38 = "3.8: Will there be any celebrities at your Event?";
        public const string FireworkAnswer38 = "Yes";

        public const string FireworkQuestionId38 = "3.8";




        
        
        /// <summary>
        /// This shares id "3.9h" with QuestionId39h but asks about bonfires rather than firework
        /// category, and its answer is "Yes" where the other is "No".
        /// </summary>
        public const string FireworkQuestion39h = "3.9h: Will there be a Bonfire(s), Fire Pit(s) or similar at the Event(s)?";
        public const string FireworkAnswer39h = "Yes";

public const string FireworkQuestionId39h = "3.9h";







        //Employer Liability
        public const string Question41 = "4.1";
        /// <summary>
        /// As with Question31, Question41 holds only the bare id, and its answer is a referral
        /// message naming the employer liability sum assured.
        /// </summary>
        public const string Answer41 = "Your quotation will be referred to underwriter because of selected sum assured in Employer liability";
        public const string QuestionId41 = "4.1";
        public const string QuestionEmployerliabilityGroup = "Employer Liability";
        public const string AnswerEmployerliabilityGroup = "Your quotation will be referred to underwriter because of the selected Event type.";
        public const string QuestionIdEmployerliabilityGroup = "Employer Liability";


        //Cancellation Section Questions and Answers
        public const string QuestionCancellationGroup = "Cancellation Cover";
        public const string AnswerCancellationGroup = "Your quotation will be referred to underwriter because of the selected Event type.";
        public const string QuestionIdCancellationGroup = "Cancellation Cover";


        //Cancellation Section Questions and Answers
        public const string Question51 = "5.1: What level of Cancellation Insurance do you require?";
         /// <summary>
         /// Question51 has full wording, but its answer is a referral message rather than Yes or
         /// No, worded exactly like AnswerNonAppearance further down.
         /// </summary>
         public const string Answer51 = "Your quotation will be referred to underwriter because of selected sum assured in Cancellation Cover";
        public const string QuestionId51 = "5.1";

        /// <summary>
        /// The answer is a full phrase rather than Yes or No, so any comparison with it has to use
        /// this exact wording, capitals included.
        /// </summary>
        public const string Question52b = "5.2b: If you are insuring Revenue you must be able to prove in the event of a claim, that the Revenue would have been achieved if the Event had gone ahead. Revenue generated prior to the Event for example pre-sold tickets can be substantiated. Any Revenue for example tickets sold on the door, food sales, raffle tickets or merchandise that is achieved during the Event has to be substantiated. This can be done if this is a repeat event and you have a history of revenue. If you do not have a history of Revenue and this is a new event you will need to refer any unsubstantiated revenue to an underwriter for consideration.";
         public const string Answer52b = "Yes please refer to an underwriter";
        public const string QuestionId52b = "5.2b";

        

         /// <summary>
         /// Question53 and its a to e variants carry no numeric prefix in their text, so the id
         /// exists only in the QuestionId constants.
         /// </summary>
         public const string Question53 = "Has the Venue ever been flooded or is the Venue at any risk of flooding?";
         public const string Answer53 = "Yes";
        public const string QuestionId53 = "5.3";

        

         /// <summary>
         /// Items 53a, 53b and 53e have identical text about the outdoor portion, and 53c and 53d
         /// have identical text about the marquee portion. Only the ids tell them apart, and all
         /// five answers are "Yes".
         /// </summary>
         public const string Question53a = "If the Outdoor portion of your event is lost would it lead to the Cancellation, Abandonement or Postponement of the Event?";
         public const string Answer53a = "Yes";
        public const string QuestionId53a = "5.3a";

         public const string Question53b = "If the Outdoor portion of your event is lost would it lead to the Cancellation, Abandonement or Postponement of the Event?";
         public const string Answer53b = "Yes";
        public const string QuestionId53b = "5.3b";

         public const string Question53c = "If the marquee portion of your event is lost would it lead to the Cancellation, Abandonement or Postponement of the Event?";
         public const string Answer53c = "Yes";
        public const string QuestionId53c = "5.3c";

         public const string Question53d = "If the marquee portion of your event is lost would it lead to the Cancellation, Abandonement or Postponement of the Event?";
         public const string Answer53d = "Yes";
        public const string QuestionId53d = "5.3d";

         public const string Question53e = "If the Outdoor portion of your event is lost would it lead to the Cancellation, Abandonement or Postponement of the Event?";
         public const string Answer53e = "Yes";
        public const string QuestionId53e = "5.3e";


         public const string Question54 = "5.4: Would you like to include cover for Non-Appearance of Key Persons?  The standard Cancellation cover above would not cover the cancellation of an event due to the non-appearance of a key individual.";
         public const string Answer54 = "Yes";
        public const string QuestionId54 = "5.4";



       

        /// <summary>
        /// The 54a and 54b ids drop the dot used elsewhere, so "54b" neither equals nor starts with
        /// "5.4". Grouping by a "5.4" prefix would leave these two out.
        /// </summary>
        public const string Question54b = "Are they in good health";
        public const string Answer54b = "No";
        public const string QuestionId54b = "54b";

        /// <summary>
        /// Question54a is a bare field label, and its answer is a phrase about age rather than a
        /// Yes/No value.
        /// </summary>
        public const string Question54a = "Name:-";
         public const string Answer54a = "Age is Greater Than";
        public const string QuestionId54a = "54a";

        
        /// <summary>
        /// This is a section-level triple that, like the group triples, uses one string for both
        /// question and id.
        /// </summary>
        public const string QuestionNonAppearance = "Non Appearance Cover";
        public const string AnswerNonAppearance = "Your quotation will be referred to underwriter because of selected sum assured in Cancellation Cover";
        public const string QuestionIdNonAppearance = "Non Appearance Cover";


        //Property Section Questions and Answers
        public const string QuestionPropertyGroup = "Property Cover";
        public const string AnswerPropertyGroup = "Your quotation will be referred to underwriter because of the selected Event type.";
        public const string QuestionIdPropertyGroup = "Property Cover";

        /// <summary>
        /// This triple uses the same question and id string, "Property Cover", as the property
        /// group triple above. The two differ only in the answer, which refers to the property sum
        /// assured rather than the event type.
        /// </summary>
        public const string QuestionPropertySumIsnured = "Property Cover";
        public const string AnswerPropertySumIsnured = "Your quotation will be referred to underwriter because of selected sum assured in Property Cover";
        public const string QuestionIdPropertySumIsnured = "Property Cover";


        /// <summary>
        /// The 6.x questions come in pairs: the "a" item asks for a category's total value and the
        /// "b" item for its most expensive single item, e.g. 6.2a and 6.2b for temporary
        /// structures.
        /// </summary>
        public const string Question61a = "6.1a: What is the total Value of Audio Visual Equipment that is to be insurance?";
         public const string Answer61a = "";
        public const string QuestionId61a = "6.1a";
        
        public const string Question61b = "6.1b: What is the Value of the most expensive single item?";
         public const string Answer61b = "";
        public const string QuestionId61b = "6.1b";
        
        public const string Question62a = "6.2a: Value of Temporary Structures  (including Marque)";
         public const string Answer62a = "";
        public const string QuestionId62a = "6.2a";
       
        public const string Question62b = "6.2b: What is the Value of the most expensive single item (Temporary Structure)?";
         public const string Answer62b = "";
        public const string QuestionId62b = "6.2b";
       
        public const string Question63a = "6.3a: Value of Furnishings";
         public const string Answer63a = "";
        public const string QuestionId63a = "6.3a";
        
        public const string Question63b = "6.3b: What is the Value of the most expensive single item (Furnishing)?";
         public const string Answer63b = "";
        public const string QuestionId63b = "6.3b";
        
        public const string Question64a = "6.4a: Value of other miscillaneous Equipment (please see excluded items list)";
         public const string Answer64a = "";
        public const string QuestionId64a = "6.4a";
       
        public const string Question64b = "6.4b: What is the Value of the most expensive single item (Miscellaneous)?";
         public const string Answer64b = "";
        public const string QuestionId64b = "6.4b";
        
        public const string Question66a = "6.6a: If you would you like to request a higher level of cover for  Cash please insert value.  Note:  Your quotation will be referred to Underwriters.";
         public const string Answer66a = "";
        public const string QuestionId66a = "6.6a";
        

        //Claims Section Questions and Answers
        public const string Question71 = "7.1: Have you or your organisation ever suffered a Cancellation, Property or Liability Loss in connection with an event?";
         /// <summary>
         /// All four claims questions here answer "Yes", and their ids step by two: 7.1, 7.3, 7.5,
         /// 7.7.
         /// </summary>
         public const string Answer71 = "Yes";
        public const string QuestionId71 = "7.1";
        
        public const string Question73 = "7.3: Has an insurer declined to offer terms for this proposal?";
         public const string Answer73 = "Yes";
        public const string QuestionId73 = "7.3";
        
        public const string Question75 = "7.5: Have you and co-organiser(s) or any member of your organisation involved in the organising of this event ever been convicted, charged, but not yet tried, for any offence other than a driving offence?";
         public const string Answer75 = "Yes";
        public const string QuestionId75 = "7.5";
        
        public const string Question77= "7.7: Are you aware of any matter, fact, circumstance or incident existing or threatened that could possibly affect the Event(s) to be insured which might result in a loss under this insurance?  If Yes please supply full details.";
         public const string Answer77 = "Yes";
        public const string QuestionId77 = "7.7";
        
        
        
        
        
        /// <summary>
        /// The constant name ends in 79, but its text prefix and id are "7.8". Its answer is "No",
        /// unlike the "Yes" answers of the claims questions before it.
        /// </summary>
        public const string Question79 = "7.8: DECLARATION: I/We declare that the particulars and statements given in this Proposal and the information provided are to the best of my/our knowledge and belief complete and true and I am / We are willing to accept the Certificate of Insurance issued by Example Event Cover Ltd on behalf of certain Lloyd?s Underwriters including its terms conditions and exclusions.";
         public const string Answer79 = "No";
        public const string QuestionId79 = "7.8";
        




        /// <summary>
        /// The text has no colon after its id, and two spaces separate "2.7g" from "Venue
        /// Postcode", so splitting the text on ": " does not yield the id. The answer is a message
        /// about too many events at one venue.
        /// </summary>
        public const string QuestionAggregate = "2.7g  Venue Postcode";
        public const string AnswerAggregate = "We are experiencing an excess of events on cover at your chosen Venue.  Your quotation will be referred to an Underwriter and will need to be reviewed prior to going on cover";
        public const string QuestionIdAggregate = "2.7g";
        //Prizes HNO Section Questions and Answers
        public const string QuestionPrizeHNOGroup = "Prize HNO Group";
        public const string AnswerPrizeHNOGroup = "Your quotation will be referred to underwriter because of the selected Event type.";
        public const string QuestionIdPrizeHNOGroup = "Prize HNO Group";

        //Prizes HNO Section Questions and Answers
        public const string QuestionNoOfRounds = "3.1 How many rounds";
        public const string AnswerNoOfRounds = "";
        /// <summary>
        /// Prize section ids reuse public liability numbering. "3.1" also belongs to Question31,
        /// and "3.6b" and "3.6c" below match QuestionId36b and QuestionId36c, so these ids collide
        /// with earlier ones.
        /// </summary>
        public const string QuestionIdNoOfRounds = "3.1";
        public const string QuestionNoOfPlayers = "3.2 How many players";
        public const string AnswerNoOfPlayers = "";
        public const string QuestionIdNoOfPlayers = "3.2";
        public const string QuestionNoOfAmateurs = "3.3 How many amateurs";
        public const string AnswerNoOfAmateurs = "";
        public const string QuestionIdNoOfAmateurs = "3.3";
        public const string QuestionNoOfClubProf = "3.4 How many Club Professionals";
        public const string AnswerNoOfClubProf = "";
        public const string QuestionIdNoOfClubProf = "3.4";
        public const string QuestionNoOfTourProf = "3.5 How many Tour Professionals";
        public const string AnswerNoOfTourProf = "";
        public const string QuestionIdNoOfTourProf = "3.5";
        public const string QuestionMainHoleLength = "3.6b How many main hole length";
        public const string AnswerMainHoleLength = "";
        public const string QuestionIdMainHoleLength = "3.6b";
        /// <summary>
        /// The names are irregular: the question and id constants say NoMainPrize while the answer
        /// constant says NoOfMainPrize, so each reference has to use the name exactly as spelled.
        /// </summary>
        public const string QuestionNoMainPrize = "3.6c How Main Prize";
        public const string AnswerNoOfMainPrize = "";
        public const string QuestionIdNoMainPrize = "3.6c";


    }
}
