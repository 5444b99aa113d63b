/*
 * Tests the subject priority panel reached through btnsubject, where Open checks that panel6
 * replaces pnlvisible. The first test clicks a row's Set cell, picks a session and priority,
 * confirms with btnk and saves with Butsave. It then reopens the panel to see the stored values,
 * clears them with Button6 and returns with Button2. The other tests copy priorities to ticked
 * degrees with Button7 and check how cell clicks open panel3 depending on the type filter and
 * exam_details.
 */
using System.Linq;
using Xunit;

namespace ExamTimeTable.Tests
{
    public class SubjectPriorityTests
    {
        static Browser Open()
        {
            var page = new Browser().Click("btnsubject");
            Assert.True(page.Shows("panel6"));
            Assert.False(page.Shows("pnlvisible"));
            return page;
        }

        [Fact]
        public void OkAndSaveStoreTheSessionAndPriorityThatTheReopenedListShows()
        {
            var page = Open();
            var grid = page.Grid("FpSpread1");
            // Column 6 holds subject codes, and ENV101 appears twice; the copy test uses the first
            // of the two.
            Assert.Equal(new[] { "CS301", "CS302", "CS303", "CS101", "ENV101", "ENV101", "MCS101" }, grid.Skip(1).Select(r => r[6]));
            // Columns 8 and 9 hold priority and session and stay empty until set; column 10 is the
            // Set cell that postbacks click.
            Assert.Equal(new[] { "1", "13", "B.Sc-Computer Science", "UG", "2023", "3", "CS301", "Data Structures", "", "", "Set" }, grid[1]);
            // Postback row 1 is grid row 2 (CS302), because data rows count from zero below the
            // header.
            page.PostBack("FpSpread1", "1,10");
            Assert.True(page.Shows("panel3"));
            Assert.Equal("Kindly Update Semester", page.Text("lblerror"));
            // Session index 2 gives AN, and the priority 1 goes in cell row 1, column 8; btnk then
            // writes the code and session into txtvl.
            page.Set("ddlsess", "2").Set("FpSpread1$1_8", "1").Click("btnk");
            Assert.Equal("CS302 - AN", page.Field("txtvl"));
            page.Click("Butsave");
            Assert.Equal("1 AN", Db.Scalar("select priority || ' ' || session from subject where subject_code='CS302'"));
            page.Click("Button2").Click("btnsubject");
            var row = page.Grid("FpSpread1")[1];
            // Once reopened, CS302 comes first, showing its stored priority 1 and AN.
            Assert.Equal(new[] { "CS302", "1", "AN" }, new[] { row[6], row[8], row[9] });
            // Button6 clears the priority and session cells of the first row.
            page.PostBack("FpSpread1", "0,10").Click("Button6");
            Assert.Equal(new[] { "", "" }, page.Grid("FpSpread1")[1].Skip(8).Take(2));
            page.Click("Button2");
            Assert.True(page.Shows("pnlvisible"));
            Assert.False(page.Shows("panel6"));
        }

        [Fact]
        public void CopyCopiesThePrioritiesToTheTickedDegrees()
        {
            // Cell row 4 is the first ENV101; priority 2 is saved there before its panel opens.
            var page = Open().Set("FpSpread1$4_8", "2").Click("Butsave").PostBack("FpSpread1", "4,10");
            page.Click("Button7");
            Assert.Equal("Please Select the Copy To Degree", page.Text("lblerror"));
            page.Tick("checkcopyto").PostBack("checkcopyto");
            // Ticking checkcopyto selects both degrees.
            Assert.Equal("Degree (2)", page.Field("txt_copy"));
            // With degree 50 as the source, the copy sets priority 2 on ENV101 for degree 63.
            page.Set("ddlcpfrom", "50").Click("Button7");
            Assert.Equal("Copied Successfully", page.Text("lblerror"));
            Assert.Equal("2", Db.Scalar("select priority from subject where subject_code='ENV101' and degree_code='63'"));
        }

        [Fact]
        public void ACellClickOpensPanel3ByTheClassesExamState()
        {
            // The Practical filter leaves a single subject row.
            var page = Open().Set("ddltp", "Practical").PostBack("ddltp");
            Assert.Single(page.Grid("FpSpread1").Skip(1));
            // With no exam under way, the copy-to controls show and edu_level stays hidden.
            page.PostBack("FpSpread1", "0,10");
            Assert.True(page.Shows("lblcopyto"));
            Assert.False(page.Shows("edu_level"));
            // Setting endsemester to 2 on every exam_details row makes the same click refuse with
            // a message.
            Db.Execute("update exam_details set endsemester=2");
            page.PostBack("FpSpread1", "0,10");
            Assert.Equal("Semister Already Getting Conducted.So You Cant Set", page.Text("lblerror"));
            // Back on Theory, clicking cell row 3 shows edu_level instead of the copy-to controls.
            page.Set("ddltp", "Theory").PostBack("ddltp").PostBack("FpSpread1", "3,10");
            Assert.True(page.Shows("edu_level"));
            Assert.False(page.Shows("lblcopyto"));
        }
    }
}
