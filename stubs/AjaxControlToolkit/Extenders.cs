// Stand-in for AjaxControlToolkit (not served by any registry): the three extenders that
// ExamTimeTable.aspx declares, with the properties its markup sets. They render nothing:
// the panels they would pop up show as they are, and dates are typed as dd-MM-yyyy.
using System.Web.UI;

namespace AjaxControlToolkit
{
    public abstract class ExtenderStandIn : Control
    {
        public string TargetControlID { get; set; }
    }

    public class CalendarExtender : ExtenderStandIn
    {
        public string Format { get; set; }
    }

    public class DropDownExtender : ExtenderStandIn
    {
        public string DropDownControlID { get; set; }
    }

    public class PopupControlExtender : ExtenderStandIn
    {
        public string PopupControlID { get; set; }
        public string Position { get; set; }
    }
}
