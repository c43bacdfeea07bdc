/*
 * Tests event types, events, and the mapping of events to rating tables and schemes, all through
 * EventMaster and using ids the tests create themselves. The helpers are shared with other test
 * classes. NewPolicyId gives a policy id with no policy row behind it, NewEvent saves an event and
 * returns its id, and NewQuoteForEvent saves a quotation whose event answers name a given event.
 * Mapping saves take an XML string of Row elements, and the tests check that a second save for the
 * same keys replaces the first instead of adding to it.
 */
using System;
using System.Linq;
using HoleInOneCommon.DataObjects;
using HoleInOneCommon.DataObjects.Windows;
using Xunit;

namespace HoleInOneCommon.Tests
{
    public class EventMasterTests
    {
        /// <summary>A policy id of the test's own (the event tables key on it and need no policy row).</summary>
        internal static int NewPolicyId()
        {
            // Seeding Random from a new Guid's hash gives each call its own sequence, and drawing
            // from 100000 to int.MaxValue - 1 makes it unlikely that two tests share a policy id.
            return new Random(Guid.NewGuid().GetHashCode()).Next(100000, int.MaxValue);
        }

        internal static int NewEvent(string name)
        {
            var ev = new EventMaster { eventName = name, description = "test event", isActive = true };
            // SaveEventDetails returns the event's id, which later calls use as an event list id.
            return ev.SaveEventDetails(null);
        }

        /// <summary>Saves a quote's event answers naming the event, through the library.</summary>
        internal static QuestionTransaction NewQuoteForEvent(int eventListId, int policyMasterId = 0, int venueCountryId = 0)
        {
            var quote = TestData.NewQuotation(policyMasterId);
            // The event list id goes in eventTypeId, which is how the quote's event answers refer
            // to the event.
            quote.eventQuestionObj = new EventQuestion
            {
                quotationId = quote.quotationId, eventTypeId = eventListId, eventName = "Summer fair", venueName = "Park",
                venueFromDate = DateTime.Today, venueToDate = DateTime.Today, eventFromDate = DateTime.Today, eventToDate = DateTime.Today,
                venueCountryId = venueCountryId, isIndoorType = false, isOutdoorType = true, isTemporaryStructure = false
            };
            quote.SaveEventDetails(null);
            return quote;
        }

        [Fact]
        public void EventTypes_AreListedSavedAndDeleted()
        {
            var name = TestData.Unique("Type");
            var master = new EventMaster { eventType = name, typeDescription = "first", isActive = true };
            // With eventTypeId unset the save inserts and returns the new id; once the id is set,
            // the same call updates that row and returns its id.
            int id = master.SaveEventTypeDetails(null);
            Assert.True(id > 0);

            master.eventTypeId = id;
            master.typeDescription = "second";
            master.isActive = false;
            Assert.Equal(id, master.SaveEventTypeDetails(null));
            var row = TestData.Find(master.PopulateEventType(null).Tables[0], "EventTypeId", id);
            // The type name keeps its first value, since only the description and the active flag
            // were changed.
            Assert.Equal(name, row["Type"]);
            Assert.Equal("second", row["Description"]);
            Assert.False(Convert.ToBoolean(row["IsActive"]));

            // Delete returns the number of rows removed, so a second delete of the same id gives
            // 0.
            Assert.Equal(1, master.DeleteEventType(null));
            Assert.Equal(0, master.DeleteEventType(null));
            Assert.Null(TestData.Find(master.PopulateEventType(null).Tables[0], "EventTypeId", id));
        }

        [Fact]
        public void Events_AreSavedListedCheckedForUseAndDeleted()
        {
            var name = TestData.Unique("Event");
            int id = NewEvent(name);
            Assert.True(id > 0);
            var master = new EventMaster { eventListId = id, eventName = name + " renamed", description = "d", isActive = true };
            Assert.Equal(id, master.SaveEventDetails(null));
            Assert.Equal(name + " renamed", TestData.Find(master.PopulateMajorEvent(null), "EventListId", id)["Name"]);

            // The check counts quote event answers that name this event: there are none until
            // NewQuoteForEvent saves one.
            Assert.Equal(0, master.CheckEventListIdInEventTypeQuestion(null));
            NewQuoteForEvent(id);
            Assert.Equal(1, master.CheckEventListIdInEventTypeQuestion(null));

            Assert.Equal(1, master.DeleteEventList(null));
            Assert.Equal(0, master.DeleteEventList(null));
            Assert.Null(TestData.Find(master.PopulateMajorEvent(null), "EventListId", id));
        }

        [Fact]
        public void EventTableMappings_AreSavedPerPolicyAndReplaced()
        {
            int policy = NewPolicyId(), otherPolicy = NewPolicyId();
            int matrix = TestData.Insert("INSERT INTO RatingMatrix (TableName) VALUES (@p0)", TestData.Unique("Table"));
            int group1 = TestData.Insert("INSERT INTO CoverGroup (RatingMatrixId, CoverFlag, GroupName) VALUES (@p0, 1, 'A')", matrix);
            int group2 = TestData.Insert("INSERT INTO CoverGroup (RatingMatrixId, CoverFlag, GroupName) VALUES (@p0, 1, 'B')", matrix);
            int ev = NewEvent(TestData.Unique("Mapped"));
            // Builds one mapping row for this table, policy and event; only the public/employer
            // group changes between the two saves.
            Func<int, string> row = g => $"<Row><RatingMatrixId>{matrix}</RatingMatrixId><PolicyMasterId>{policy}</PolicyMasterId><EventListId>{ev}</EventListId>"
                + $"<PublicEmployerGroup>{g}</PublicEmployerGroup><CancellationGroup>7</CancellationGroup><PropertyGroup>8</PropertyGroup><PriceHNOGroup>9</PriceHNOGroup></Row>";

            var master = new EventMaster { xmlString = "<Root>" + row(group1) + "</Root>" };
            Assert.Equal(1, master.SaveEventTableMapping(null));
            master.xmlString = "<Root>" + row(group2) + "</Root>";
            // Saving the same table, policy and event again with group2 replaces the earlier group
            // rather than adding a second mapping.
            Assert.Equal(1, master.SaveEventTableMapping(null));

            master.eventTableId = matrix;
            master.policyMasterId = policy;
            var mapped = TestData.Find(master.PopulateEventMappings(null).Tables[0], "EventListId", ev);
            Assert.Equal(group2, Convert.ToInt32(mapped["PublicEmployerGroup"]));
            Assert.Equal(9, Convert.ToInt32(mapped["PriceHNOGroup"]));
            master.policyMasterId = otherPolicy;
            // Mappings are read per policy, so another policy finds none for this event.
            Assert.Null(TestData.Find(master.PopulateEventMappings(null).Tables[0], "EventListId", ev));

        }

        [Fact]
        public void SchemeEvents_AreReplacedPerPolicy()
        {
            int policy = NewPolicyId();
            int first = NewEvent(TestData.Unique("Scheme")), second = NewEvent(TestData.Unique("Scheme"));
            var master = new EventMaster { policyMasterId = policy };
            // Builds the scheme's event list: the policy id once under Root, then one Row per
            // event.
            Func<int[], string> xml = ids => $"<Root><PolicyMasterId>{policy}</PolicyMasterId>" + string.Concat(ids.Select(i => $"<Row><EventListId>{i}</EventListId></Row>")) + "</Root>";

            master.xmlString = xml(new[] { first, second });
            master.SaveSchemeEventMapping(null);
            master.xmlString = xml(new[] { second });
            // The second save replaces the scheme's whole list, so only the second event stays
            // selected.
            master.SaveSchemeEventMapping(null);

            var list = master.PopulateSchemeEventList(null);
            // The scheme list also returns events that were not chosen, with IsSelected false,
            // which is why Find still finds the first event.
            Assert.False(Convert.ToBoolean(TestData.Find(list, "EventListId", first)["IsSelected"]));
            Assert.True(Convert.ToBoolean(TestData.Find(list, "EventListId", second)["IsSelected"]));
            master.policyMasterId = NewPolicyId();
            Assert.False(Convert.ToBoolean(TestData.Find(master.PopulateSchemeEventList(null), "EventListId", second)["IsSelected"]));
        }
    }
}
