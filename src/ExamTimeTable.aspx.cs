/*
 * Builds exam timetables in an ASP.NET page. It fills college, degree, batch-year and semester
 * selectors from the database, lets the user mark FN and AN exam holidays over a date range, set
 * subject priority and session, and choose which batch years are offered, then lays out one row
 * per exam day and saves it. Holidays go from FpSpread2 into exam_time_holiday through btnset,
 * addexamday reads them back with subject priority and session to fill Fpspread1, and
 * btnSave1_Click stores those rows. FpSpread1 and Fpspread1 are separate controls. Most loaders
 * overwrite the shared ds field, so read a result before the next load.
 */
using System;
using System.Collections;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
public partial class ExamTimeTable : System.Web.UI.Page
{

    #region Field Declaration

    string degreecode = string.Empty;
    string examdate = string.Empty;
    string patrenno = string.Empty;
    string rollno = string.Empty;
    string rglno = string.Empty;
    string regno = string.Empty;
    string batch = string.Empty;
    string batchdegeree = string.Empty;
    bool centcont_flag = false;
    /// <summary>
    /// Per-slot count set by GetTotNoSec: 1 for sessions 1 and 2, 0 for any other session. Callers
    /// read it right after each call.
    /// </summary>
    double nsec = 0;
    DAccess2 da = new DAccess2();
    /// <summary>
    /// Shared result set that nearly every loader reassigns, so a value read from it is only valid
    /// until the next query runs. For example, loadcoll relies on binddegree replacing it before
    /// ddlmd is bound.
    /// </summary>
    DataSet ds = new DataSet();
    /// <summary>
    /// Maps "1" to "1" and "2" to "2". Only holiday items whose value is "1" or "2" get a non-null
    /// key from GetCorrespondingKey, and Convert.ToInt32 turns the null returned for any other
    /// value into 0.
    /// </summary>
    Hashtable ht = new Hashtable() { { "1", "1" }, { "2", "2" } };
    /// <summary>
    /// Maps month names to month numbers, e.g. "March" to "3". loadexamyear clears and refills it
    /// on every request, because page fields start fresh with each request.
    /// </summary>
    Hashtable monthhat = new Hashtable();
    /// <summary>
    /// Session number last passed to GetTotNoSec. The header builder compares it with the key of
    /// each holiday item.
    /// </summary>
    int session = 0;
    int sec = 0;
    /// <summary>
    /// Span width taken from nsec in the first loop of rblExamdateMode_SelectedIndexChanged and
    /// reused for the row-0 span after each session's labels. In mode "2" that loop is skipped, so
    /// it stays 0.
    /// </summary>
    int colspan = 0;
    /// <summary>
    /// Exam year text copied from ddlmdyyyy when that list has items.
    /// </summary>
    string year = string.Empty;
    /// <summary>
    /// Text of the joined holiday query last run by btngenerateclick.
    /// </summary>
    string str2 = string.Empty;
    /// <summary>
    /// Description of the holiday row btngenerateclick is currently processing.
    /// </summary>
    string holidayname = string.Empty;
    string startDate1 = string.Empty;
    bool genEnabled = true;
    bool OperationFlag = false;
    /// <summary>
    /// True for each new page instance. addexamday clears it on its first call, so the timetable
    /// grid is reset once per request and later days in the same request append rows.
    /// </summary>
    bool newtimetable = true;
    #endregion

    #region Page Load
    /// <summary>
    /// Runs on every request, but controls are seeded only on the first, non-postback request,
    /// because several loaders append items and would add them again on each postback.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        // Makes the copy-to summary box read-only in the browser. Its text is set only by
        // binddegree and cheklist_copyto_SelectedIndexChanged.
        if (!IsPostBack)
            txt_copy.Attributes.Add("readonly", "readonly");
        // The error label and panel3 are hidden on every request. Handlers that need panel3 open,
        // such as ddledusel and btnkclick, set it visible again.
        lblerror.Visible = false;
        panel3.Visible = false;
        
        if (!IsPostBack)
        {

            Fpspread1.Visible = false;
            panel3.Visible = false;
           
            // Starts with the first exam date mode, which rblExamdateMode_SelectedIndexChanged
            // later reads through SelectedValue.
            rblExamdateMode.SelectedIndex = 0;
            // Order matters here. loadcoll binds ddlmd before loadcoeyearandsem calls bindsem,
            // which reads ddlmd.SelectedValue. loadtimeandholidays appends items, so it may run
            // only once.
            loadcoll();
            checkexam();
            checkexamgenmode();
            trexamtype.Visible = false;

            loadcoeyearandsem();
            loadtimeandholidays();
        }

        // Runs on postbacks too so that monthhat is rebuilt. It adds month and year items only
        // while ddlmmdd is still empty.
        loadexamyear();
    }
    #endregion

    #region Public Function

    #region Check Exam

    /// <summary>
    /// Shows the bulk exam section only when the session value CBSEExam reads exactly "True", and
    /// then rebinds the month and year lists. Any other value, or no value, hides the section.
    /// </summary>
    public void checkexam()
    {
        string sql = string.Empty;
        if (Session["CBSEExam"] != null && Session["CBSEExam"].ToString() == "True")
        {
            divbulkexam.Visible = true;
            ddlPracOrCenEx_ItemChange();
        }
        else
        {
            divbulkexam.Visible = false;
        }
    }

    /// <summary>
    /// Sets the lock button caption from the Uni_Lock value stored for the department. An empty
    /// value or "0" shows "Lock" and "1" shows "Unlock"; any other value leaves the caption as it
    /// was, as does any exception.
    /// </summary>
    public void checkunilock(string dept_code)
    {
        try
        {
            string Unilockvalue = string.Empty;

            // With an empty department code no query runs, Unilockvalue stays empty and the
            // caption becomes "Lock".
            if (!string.IsNullOrEmpty(dept_code))
                Unilockvalue = da.GetFunctionv("select Uni_Lock from special_hr_dept where dept_code='" + EscapeSqlValue(dept_code) + "'");

            if (Unilockvalue == "" || Unilockvalue == "0")
            {
                btnCheckTimeTableLockUnlock.Text = "Lock";
            }
            else if (Unilockvalue == "1")
            {
                btnCheckTimeTableLockUnlock.Text = "Unlock";
            }


        }
        catch
        {

        }

    }

    /// <summary>
    /// Reads the first column of the first row of the given query as a comma list. When the list
    /// has one entry, that entry is looked up as a name in COM_APPDEFAULTS for the session's
    /// college. Both queries replace the shared ds.
    /// </summary>
    public void loadexammode(string sql)
    {

        ds = da.select_method_wo_parameter(sql, "text");

        if (ds.Tables[0].Rows.Count > 0)
        {
            string getvalue = ds.Tables[0].Rows[0][0].ToString();

            string[] splitval = getvalue.Split(',');

            if (splitval.Length > 1)
            {
                for (int i = 0; i < splitval.Length; i++)
                {
                }
            }
            else
            {
                string splitcontval = splitval[0];

                ds = da.select_method_wo_parameter("select distinct value,text from COM_APPDEFAULTS where name='" + EscapeSqlValue(splitcontval) + "' and college_code='" + Session["collegecode"].ToString() + "'", "text");

                if (ds.Tables[0].Rows.Count > 0)
                {
                }
            }

        }
    }

    /// <summary>
    /// Rebinds the exam month and year selectors. checkexam calls it when the bulk exam section is
    /// shown.
    /// </summary>
    public void ddlPracOrCenEx_ItemChange()
    {
        loadexamyear();
    }
    #endregion

    #region Check ExamModeSetting

    /// <summary>
    /// Reads the exam generation mode for the current user and college. On first use it stores "1"
    /// as the default, so the setting row exists afterwards. Mode "1" hides the exam type row and
    /// any other value shows it.
    /// </summary>
    public void checkexamgenmode()
    {
        string modevalue = da.GetFunctionv("select LinkValue from New_InsPack_SrignetWH where LinkName='ExamTimeGenerateModeSettigs' and user_code='" + Session["usercode"] + "' and college_code='" + Session["collegecode"] + "'");
        if (modevalue.Trim() == "")
        {
            modevalue = "1";
            da.insertUpdateCommand("insert into New_InsPack_SrignetWH (user_code,college_code,LinkName,LinkValue) values('" + Session["usercode"] + "','" + Session["collegecode"] + "','ExamTimeGenerateModeSettigs','" + modevalue.Trim() + "')");
        }
        if (modevalue == "1")
        {
            trexamtype.Visible = false;
        }
        else
        {
            trexamtype.Visible = true;
        }
    }

    #endregion

    /// <summary>
    /// Handles a button cell click in FpSpread1, the grid loadsubjectspread fills. It walks every
    /// row rather than only the clicked one, so the panel state reflects the last row processed.
    /// For each row it finds the current semester for the row's batch and degree, then uses
    /// Exam_Details.EndSemester to choose between year mode, semester mode or an error message.
    /// </summary>
    protected void FpSpread1_CellClick(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        try
        {
            // An empty grid does nothing.
            if (FpSpread1.Sheets[0].RowCount > 0)
            {
                if (e.CellType.ToString().ToLower() == "button")
                {
                    // Closes the other panels and clears the degree, education and semester lists
                    // before a branch below refills them through inidbinddropdown.
                    FpSpread2.Visible = false;
                    lblmsg.Visible = false;
                    panel6.Visible = true;
                    pnlvisible.Visible = false;
                    ddlmd.Items.Clear();
                    ddleduc.Items.Clear();
                    dddyr.Items.Clear();
                    lblerror.Visible = false;
                    panel4.Visible = false;
                    Fpspread1.Visible = false;
                    Panel1.Visible = false;
                    divFpSpread.Visible = false;
                    generatediv.Visible = false;

                    for (int v = 0; v < FpSpread1.Sheets[0].RowCount; v++)
                    {
                        // Column 10 holds the "Set" button text written by loadsubjectspread. Rows
                        // whose value reads "From" are skipped.
                        string fromview = FpSpread1.Sheets[0].Cells[v, 10].Value.ToString();
                        if (fromview == "From")
                        {

                        }
                        else
                        {
                            // Reads the tags written by loadsubjectspread: column 1 holds
                            // College_Code, column 2 holds Degree_Code in both Tag and Note, and
                            // column 3 holds Edu_Level.
                            string clgcod = Convert.ToString(FpSpread1.Sheets[0].Cells[v, 1].Tag);
                            string deptcode = FpSpread1.Sheets[0].Cells[v, 2].Note;
                            string edulevel = FpSpread1.Sheets[0].Cells[v, 3].Tag.ToString();
                            string batchyearvalue = EscapeSqlValue(Convert.ToString(FpSpread1.Sheets[0].Cells[v, 4].Value));
                            // Current_Semester of the registrations for this batch, degree and
                            // college. A result of "-1" or empty is treated as no semester and
                            // reported as "Kindly Update Semester".
                            string value = da.GetFunctionv("select distinct Current_Semester from registration where batch_year='" + batchyearvalue + "' and degree_code='" + EscapeSqlValue(FpSpread1.Sheets[0].Cells[v, 2].Tag.ToString()) + "' and college_code='" + EscapeSqlValue(clgcod) + "'");
                            if (value != "-1" && value.Trim() != "")
                            {
                                // Two statements in one batch give two tables. Tables[0] has
                                // column degre from the course and registration union, and
                                // Tables[1] has EndSemester for the same degree, batch and
                                // semester.
                                string sql = "select Graduation as degre from course where Degree_Code='" + EscapeSqlValue(deptcode.Trim()) + "' union select distinct Degree_Code as degre from Registration where Batch_Year='" + batchyearvalue + "' and degree_code='" + EscapeSqlValue(deptcode) + "' and Current_Semester='" + EscapeSqlValue(value) + "' and (CC ='1' or DelFlag ='1' or ExamFlag ='Debar')";
                                        sql = sql + " select EndSemester from Exam_Details where degree_code='" + EscapeSqlValue(deptcode.Trim()) + "' and Batch_Year='" + batchyearvalue + "' and current_semester='" + EscapeSqlValue(value) + "'";
                                ds.Clear();
                                ds = da.select_method_wo_parameter(sql, "Text");
                                if (ds.Tables[0].Rows.Count > 0)
                                {
                                    // If the first table's value is "-1" or empty, processing of
                                    // this row ends without changing the panel.
                                    if (ds.Tables[0].Rows[0]["degre"].ToString() != "-1" && ds.Tables[0].Rows[0]["degre"].ToString() != "")
                                    {
                                        if (ds.Tables[1].Rows.Count > 0)
                                        {
                                            // An EndSemester of "0" or "1" opens year mode: the
                                            // copy-to label shows, Label6 reads "Year" and the
                                            // education selector is hidden. Any other value
                                            // reports that the semester is already being
                                            // conducted.
                                            if (ds.Tables[1].Rows[0]["EndSemester"].ToString() == "0" || ds.Tables[1].Rows[0]["EndSemester"].ToString() == "1")
                                            {
                                                divbulkexam.Visible = true;
                                                ddledu.Items.Clear();
                                                ddleduc.Visible = true;
                                                Label4.Visible = true;
                                                ddlpracendtimeAmPm.Items.Clear();
                                                ddlpracendtimeAmPm.Items.Add(new ListItem());
                                                // When ddlmagexamstatus has exactly two items, the
                                                // blank entry just added is removed again. In any
                                                // case, inidbinddropdown at the end of this branch
                                                // reloads both AM/PM lists through loadampm, so they
                                                // finish with "AM" and "PM".
                                                if (ddlmagexamstatus.Items.Count == 2)
                                                {
                                                    ddlpracendtimeAmPm.Items.RemoveAt(0);
                                                }
                                                else
                                                {
                                                }

                                                ddltheoryendtimeampm.Items.Clear();
                                                ddltheoryendtimeampm.Items.Add(new ListItem());
                                                if (ddlmagexamstatus.Items.Count == 2)
                                                {
                                                    ddltheoryendtimeampm.Items.RemoveAt(0);
                                                }
                                                else
                                                {
                                                }
                                                panel3.Visible = true;
                                                lblcopyto.Visible = true;

                                                Label6.Text = "Year";
                                                ddlmd.Items.Clear();
                                                ddleduc.Items.Clear();
                                                dddyr.Items.Clear();
                                                ds.Clear();
                                                btnk.Text = "Ok";
                                                edu_level.Visible = false;
                                                ddledu.Visible = false;
                                                inidbinddropdown();
                                              
                                            }
                                            else
                                            {
                                                lblerror.Visible = true;
                                                lblerror.Text = "Semister Already Getting Conducted.So You Cant Set";
                                            }
                                        }
                                        else
                                        {
                                            // With no Exam_Details row for the semester, semester
                                            // mode opens: the education selector shows, Label6
                                            // reads "Semester" and the copy-to label and Label4
                                            // are hidden.
                                            panel3.Visible = true;
                                            lblcopyto.Visible = false;
                                            edu_level.Visible = true;
                                            ddledu.Visible = true;
                                            ddledu.Items.Clear();
                                            ddleduc.Visible = false;
                                            Label4.Visible = false;
                                            Label6.Text = "Semester";
                                            ddlmagexamstatus.Items.Clear();
                                            btnk.Text = "Ok";
                                            ddlmd.Items.Clear();
                                            ddleduc.Items.Clear();
                                            dddyr.Items.Clear();
                                            inidbinddropdown();
                                        }
                                    }
                                }
                                else
                                {
                                    // An empty first table leads to the same semester mode as a
                                    // missing Exam_Details row.
                                    panel3.Visible = true;
                                    lblcopyto.Visible = false;
                                    edu_level.Visible = true;
                                    ddledu.Visible = true;
                                    ddledu.Items.Clear();
                                    ddleduc.Visible = false;
                                    Label4.Visible = false;
                                    Label6.Text = "Semester";
                                    ddlmagexamstatus.Items.Clear();
                                    btnk.Text = "Ok";
                                    ddlmd.Items.Clear();
                                    ddleduc.Items.Clear();
                                    dddyr.Items.Clear();
                                    inidbinddropdown();
                                }
                            }
                            else
                            {
                                lblerror.Visible = true;
                                lblerror.Text = "Kindly Update Semester";
                            }
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            // The full exception text is shown in errmsg. Most handlers below follow the same
            // pattern.
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Rebuilds the Fpspread1 header for the chosen exam date mode. Mode "1" counts sessions only
    /// when holiday item 5 is unchecked, mode "2" only when it is checked, and mode "3" always.
    /// Item 5 is Saturday, because loadtimeandholidays adds items for d = 1 to 7 as (DayOfWeek)(d %
    /// 7). Session labels come from holiday items whose value maps through ht to the session
    /// number.
    /// </summary>
    protected void rblExamdateMode_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {

            // The grid is display-only and is reset to six base columns before session columns are
            // counted.
            Fpspread1.EditMode = FarPoint.Web.Spread.EditMode.Never;
            Fpspread1.Sheets[0].ColumnCount = 6;
            int totnsec = 0;
            int j = 3;
            // GetTotNoSec yields 1 for sessions 1 and 2 and 0 for session 3. So totnsec ends as 2
            // when the mode's condition holds and 0 otherwise.
            for (int sess = 1; sess <= 3; sess++)
            {
                if (rblExamdateMode.SelectedValue == "1")
                {
                    if (cbl_Holydays.Items[5].Selected == false)
                    {
                        GetTotNoSec(sess.ToString());
                        totnsec = totnsec + Convert.ToInt32(nsec);
                    }
                }
                if (rblExamdateMode.SelectedValue == "2")
                {
                    if (cbl_Holydays.Items[5].Selected == true)
                    {
                        GetTotNoSec(sess.ToString());
                        totnsec = totnsec + Convert.ToInt32(nsec);
                    }
                }
                if (rblExamdateMode.SelectedValue == "3")
                {
                    GetTotNoSec(sess.ToString());
                    totnsec = totnsec + Convert.ToInt32(nsec);
                }
            }
            if (ddlmdyyyy.Items.Count > 0)
                year = ddlmdyyyy.SelectedValue;
            // Modes "1" and "3" replace the column count with totnsec, while mode "2" adds it to
            // the six base columns. With Saturday checked in mode "2" that gives 6 + 2 = 8
            // columns.
            Fpspread1.Sheets[0].ColumnCount = (rblExamdateMode.SelectedValue != "2") ? totnsec : Fpspread1.Sheets[0].ColumnCount + totnsec;
            Fpspread1.Sheets[0].RowHeader.Visible = false;
            FarPoint.Web.Spread.StyleInfo titlespanh = new FarPoint.Web.Spread.StyleInfo();
            titlespanh.Font.Size = FontUnit.Medium;
            titlespanh.Font.Bold = true;
            titlespanh.Font.Name = "Book Antiqua";
            titlespanh.HorizontalAlign = HorizontalAlign.Center;
            titlespanh.VerticalAlign = VerticalAlign.Middle;
            titlespanh.ForeColor = Color.White;
            titlespanh.BackColor = Color.FromArgb(0, 153, 153);
            // Header row 0 merges columns 0 and 1 and keeps columns 2 to 5 single.
            Fpspread1.Sheets[0].SetColumnSpan(0, 0, 2); Fpspread1.Sheets[0].SetColumnSpan(0, 2, 1);
            Fpspread1.Sheets[0].SetColumnSpan(0, 3, 1); Fpspread1.Sheets[0].SetColumnSpan(0, 4, 1);
            Fpspread1.Sheets[0].SetColumnSpan(0, 5, 1);
            // Skipped in mode "2", which leaves colspan at 0 for the span calls in the label loop.
            if (rblExamdateMode.SelectedValue != "2")
            {
                for (int sess2 = 1; sess2 <= 3; sess2++)
                {
                    if (rblExamdateMode.SelectedValue == "1")
                    {
                        if (cbl_Holydays.Items[5].Selected == false)
                        {
                            // Starting at column 3, each session locks its column and spans nsec
                            // columns. So j takes the values 3, 4 and 5, and session 3 adds a
                            // zero-width span.
                            Fpspread1.Sheets[0].Columns[j].Locked = true;
                            GetTotNoSec(sess2.ToString());
                            colspan = Convert.ToInt16(nsec);
                            Fpspread1.Sheets[0].SetColumnSpan(0, j, colspan);
                            Fpspread1.Sheets[0].SpanModel.Add(0, j, 1, colspan);
                            Fpspread1.Sheets[0].SetColumnSpan(0, j, colspan);
                            j = j + colspan;
                        }
                    }
                    if (rblExamdateMode.SelectedValue == "3")
                    {
                        Fpspread1.Sheets[0].Columns[j].Locked = true;
                        GetTotNoSec(sess2.ToString());
                        colspan = Convert.ToInt16(nsec);
                        Fpspread1.Sheets[0].SetColumnSpan(0, j, colspan);
                        Fpspread1.Sheets[0].SpanModel.Add(0, j, 1, colspan);
                        Fpspread1.Sheets[0].SetColumnSpan(0, j, colspan);
                        j = j + colspan;
                    }
                }
            }
            titlespanh.Font.Size = FontUnit.Medium;
            titlespanh.Font.Bold = true;
            titlespanh.Font.Name = "Book Antiqua";
            titlespanh.HorizontalAlign = HorizontalAlign.Center;
            titlespanh.VerticalAlign = VerticalAlign.Middle;
            // collok is the column index for the next session label in header row 1. It starts at
            // 2 and moves forward by nsec for each session and by one for each label written.
            int collok = 2;
            Fpspread1.Sheets[0].ColumnHeader.Cells[0, 0].Text = "S.No";
            Fpspread1.Sheets[0].ColumnHeader.Cells[0, 0].Font.Name = "Book Antiqua";
            Fpspread1.Sheets[0].ColumnHeader.Cells[0, 0].Font.Size = FontUnit.Medium;
            Fpspread1.Sheets[0].ColumnHeader.Cells[0, 0].Font.Bold = true;
            titlespanh.Font.Size = FontUnit.Medium;
            titlespanh.Font.Bold = true;
            titlespanh.Font.Name = "Book Antiqua";
            titlespanh.HorizontalAlign = HorizontalAlign.Center;
            titlespanh.VerticalAlign = VerticalAlign.Middle;
            Fpspread1.Sheets[0].SetColumnSpan(0, 0, 2);
            Fpspread1.Sheets[0].SetColumnSpan(0, 2, 1);
            Fpspread1.Sheets[0].SetColumnSpan(0, 3, 1);
            Fpspread1.Sheets[0].SetColumnSpan(0, 4, 1);
            Fpspread1.Sheets[0].SetColumnSpan(0, 5, 1);
            for (int sess1 = 1; sess1 <= 3; sess1++)
            {
                if (rblExamdateMode.SelectedValue == "1")
                {
                    if (cbl_Holydays.Items[5].Selected == false)
                    {
                        GetTotNoSec(sess1.ToString());
                        collok = collok + Convert.ToInt16(nsec);
                        int ck = collok - 1;
                        titlespanh.Border.BorderColor = Color.White;
                        titlespanh.BackColor = Color.White;
                        // In mode "1", unchecked weekdays become labels and checked ones have
                        // their list text cleared. Modes "2" and "3" do the reverse.
                        foreach (ListItem li in cbl_Holydays.Items)
                        {
                            if (li.Selected == false)
                            {
                                GetTotNoSec(sess1.ToString());
                                // Only items with value "1" or "2" have a key in ht. So session 1
                                // takes the Monday item, session 2 the Tuesday item, and session 3
                                // matches none, since every other key converts to 0.
                                if (session == Convert.ToInt32(GetCorrespondingKey(li.Value, ht)))
                                {
                                    if (Convert.ToInt16(nsec) > 1)
                                    {
                                        if (string.Equals(li.Text, "1") && sec == 1)
                                        {
                                            li.Text = "I";
                                        }
                                        else if (string.Equals(li.Text, "2") && sec == 1)
                                        {
                                            li.Text = "II";
                                        }
                                        else if (string.Equals(li.Text, "3") && sec == 1)
                                        {
                                            li.Text = "III";
                                        }
                                        else if (string.Equals(li.Text, "4") && sec == 1)
                                        {
                                            li.Text = "IV";
                                        }
                                        else if (string.Equals(li.Text, "5") && sec == 1)
                                        {
                                            li.Text = "V";
                                        }
                                        else if (string.Equals(li.Text, "1") && sec == 2)
                                        {
                                            li.Text = "I";
                                        }
                                        else if (string.Equals(li.Text, "2") && sec == 2)
                                        {
                                            li.Text = "II";
                                        }
                                        else if (string.Equals(li.Text, "3") && sec == 2)
                                        {
                                            li.Text = "III";
                                        }
                                        else if (string.Equals(li.Text, "4") && sec == 2)
                                        {
                                            li.Text = "IV";
                                        }
                                        else if (string.Equals(li.Text, "5") && sec == 2)
                                        {
                                            li.Text = "V";
                                        }
                                    }
                                    // Worked case for mode "3" with Monday checked: session 1
                                    // moves collok from 2 to 3 and writes "Monday" at header cell
                                    // [1,3]. collok then becomes 4 and one column is appended to
                                    // the sheet.
                                    Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Text = li.Text;
                                    Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Font.Name = "Book Antiqua";
                                    Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Font.Size = FontUnit.Medium;
                                    Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Font.Bold = true;
                                    collok = collok + 1;
                                    Fpspread1.Sheets[0].ColumnCount = Fpspread1.Sheets[0].ColumnCount + 1;
                                }
                            }
                            else
                            {
                                // Clearing Text blanks the item's label in the holiday checkbox
                                // list itself, not only in the grid.
                                li.Text = "";
                            }
                        }
                        // Spans header row 0 from column ck - 1 across colspan columns. ck is
                        // taken after nsec is added but before this session's labels are written.
                        Fpspread1.Sheets[0].SetColumnSpan(0, ck - 1, colspan);
                    }
                }
                // Mode "2" counts every session here regardless of the Saturday box, but writes
                // labels only for checked items.
                if (rblExamdateMode.SelectedValue == "2")
                {
                    GetTotNoSec(sess1.ToString());
                    collok = collok + Convert.ToInt16(nsec);
                    int ck = collok - 1;
                    titlespanh.Border.BorderColor = Color.White;
                    titlespanh.BackColor = Color.White;
                    foreach (ListItem li in cbl_Holydays.Items)
                    {
                        if (li.Selected == true)
                        {
                            GetTotNoSec(sess1.ToString());
                            if (session == Convert.ToInt32(GetCorrespondingKey(li.Value, ht)))
                            {
                                if (Convert.ToInt16(nsec) > 1)
                                {
                                    if (string.Equals(li.Text, "1") && sec == 1)
                                    {
                                        li.Text = "I";
                                    }
                                    else if (string.Equals(li.Text, "2") && sec == 1)
                                    {
                                        li.Text = "II";
                                    }
                                    else if (string.Equals(li.Text, "3") && sec == 1)
                                    {
                                        li.Text = "III";
                                    }
                                    else if (string.Equals(li.Text, "4") && sec == 1)
                                    {
                                        li.Text = "IV";
                                    }
                                    else if (string.Equals(li.Text, "5") && sec == 1)
                                    {
                                        li.Text = "V";
                                    }
                                    else if (string.Equals(li.Text, "1") && sec == 2)
                                    {
                                        li.Text = "I";
                                    }
                                    else if (string.Equals(li.Text, "2") && sec == 2)
                                    {
                                        li.Text = "II";
                                    }
                                    else if (string.Equals(li.Text, "3") && sec == 2)
                                    {
                                        li.Text = "III";
                                    }
                                    else if (string.Equals(li.Text, "4") && sec == 2)
                                    {
                                        li.Text = "IV";
                                    }
                                    else if (string.Equals(li.Text, "5") && sec == 2)
                                    {
                                        li.Text = "V";
                                    }
                                }
                                Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Text = li.Text;
                                Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Font.Name = "Book Antiqua";
                                Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Font.Size = FontUnit.Medium;
                                Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Font.Bold = true;
                                collok = collok + 1;
                                Fpspread1.Sheets[0].ColumnCount = Fpspread1.Sheets[0].ColumnCount + 1;
                            }
                        }
                        else
                        {
                            li.Text = "";
                        }
                    }
                    Fpspread1.Sheets[0].SetColumnSpan(0, ck - 1, colspan);
                }
                // Mode "3" follows the same steps as mode "2".
                if (rblExamdateMode.SelectedValue == "3")
                {
                    GetTotNoSec(sess1.ToString());
                    collok = collok + Convert.ToInt16(nsec);
                    int ck = collok - 1;
                    titlespanh.Border.BorderColor = Color.White;
                    titlespanh.BackColor = Color.White;
                    foreach (ListItem li in cbl_Holydays.Items)
                    {
                        if (li.Selected == true)
                        {
                            GetTotNoSec(sess1.ToString());
                            if (session == Convert.ToInt32(GetCorrespondingKey(li.Value, ht)))
                            {
                                if (Convert.ToInt16(nsec) > 1)
                                {
                                    if (string.Equals(li.Text, "1") && sec == 1)
                                    {
                                        li.Text = "I";
                                    }
                                    else if (string.Equals(li.Text, "2") && sec == 1)
                                    {
                                        li.Text = "II";
                                    }
                                    else if (string.Equals(li.Text, "3") && sec == 1)
                                    {
                                        li.Text = "III";
                                    }
                                    else if (string.Equals(li.Text, "4") && sec == 1)
                                    {
                                        li.Text = "IV";
                                    }
                                    else if (string.Equals(li.Text, "5") && sec == 1)
                                    {
                                        li.Text = "V";
                                    }
                                    else if (string.Equals(li.Text, "1") && sec == 2)
                                    {
                                        li.Text = "I";
                                    }
                                    else if (string.Equals(li.Text, "2") && sec == 2)
                                    {
                                        li.Text = "II";
                                    }
                                    else if (string.Equals(li.Text, "3") && sec == 2)
                                    {
                                        li.Text = "III";
                                    }
                                    else if (string.Equals(li.Text, "4") && sec == 2)
                                    {
                                        li.Text = "IV";
                                    }
                                    else if (string.Equals(li.Text, "5") && sec == 2)
                                    {
                                        li.Text = "V";
                                    }
                                }
                                Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Text = li.Text;
                                Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Font.Name = "Book Antiqua";
                                Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Font.Size = FontUnit.Medium;
                                Fpspread1.Sheets[0].ColumnHeader.Cells[1, collok].Font.Bold = true;
                                collok = collok + 1;
                                Fpspread1.Sheets[0].ColumnCount = Fpspread1.Sheets[0].ColumnCount + 1;
                            }
                        }
                        else
                        {
                            li.Text = "";
                        }
                    }
                    Fpspread1.Sheets[0].SetColumnSpan(0, ck - 1, colspan);
                }
            }
            // Columns 0 to 5 get fixed widths. Every later column is 150 wide and locked.
            Fpspread1.Sheets[0].Columns[0].Width = 50;
            Fpspread1.Sheets[0].Columns[1].Width = 100;
            Fpspread1.Sheets[0].Columns[2].Width = 90;
            Fpspread1.Sheets[0].Columns[3].Width = 90;
            Fpspread1.Sheets[0].Columns[4].Width = 100;
            Fpspread1.Sheets[0].Columns[5].Width = 100;
            for (int tc = 6; tc < Fpspread1.Sheets[0].ColumnCount; tc++)
            {
                Fpspread1.Sheets[0].Columns[tc].Width = 150;
                Fpspread1.Sheets[0].Columns[tc].Locked = true;
            }
            Label5d.Visible = false; txtno.Visible = false;
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }

    }
    #endregion

    #region Load Dropdown

    /// <summary>
    /// Binds the three education-level lists from the college's distinct Edu_Level values. It then
    /// calls binddegree with "%" so all degrees load, and binds ddlmd to the degree rows binddegree
    /// leaves in ds.
    /// </summary>
    public void loadcoll()
    {
        try
        {
            Hashtable hat = new Hashtable();
            hat.Add("@college", Convert.ToString(Session["collegecode"]));
            ds = da.select_method("select distinct Edu_Level from Degree where College_Code=@college order by Edu_Level", hat, "text");
            foreach (DropDownList ddl in new DropDownList[] { ddleduc, ddledu, ddlbatchedu })
            {
                ddl.DataSource = ds;
                ddl.DataTextField = "Edu_Level";
                ddl.DataValueField = "Edu_Level";
                ddl.DataBind();
            }
            // binddegree replaces ds with degree rows, which ddlmd binds to next. Moving this call
            // would leave ddlmd bound to education-level rows, which have no degree or Degree_Code
            // column.
            binddegree("%");
            ddlmd.DataSource = ds;
            ddlmd.DataTextField = "degree";
            ddlmd.DataValueField = "Degree_Code";
            ddlmd.DataBind();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Fills the copy-from list and the copy-to checklist with degrees whose Edu_Level matches the
    /// LIKE pattern; "%" matches every level. The rebound checklist starts with nothing checked, so
    /// the summary text is reset to "--Select--".
    /// </summary>
    public void binddegree(string edulevel)
    {
        Hashtable hat = new Hashtable();
        hat.Add("@college", Convert.ToString(Session["collegecode"]));
        hat.Add("@edu", edulevel);
        // Display text is Course_Name and Dept_Name joined by a hyphen, and the value is
        // Degree_Code, ordered by Degree_Code.
        ds = da.select_method("select d.Degree_Code,concat(c.Course_Name,'-',t.Dept_Name) as degree from Degree d,Course c,Department t where c.Course_Id=d.Course_Id and t.Dept_Code=d.Dept_Code and d.College_Code=@college and d.Edu_Level like @edu order by d.Degree_Code", hat, "text");
        ddlcpfrom.DataSource = ds;
        ddlcpfrom.DataTextField = "degree";
        ddlcpfrom.DataValueField = "Degree_Code";
        ddlcpfrom.DataBind();
        cheklist_copyto.DataSource = ds;
        cheklist_copyto.DataTextField = "degree";
        cheklist_copyto.DataValueField = "Degree_Code";
        cheklist_copyto.DataBind();
        txt_copy.Text = "--Select--";
    }

    /// <summary>
    /// Lists each batch year once, newest first. It keeps only years allowed by the batch-year
    /// setting of the row's education level, then rebinds the semester list.
    /// </summary>
    public void loadcoeyearandsem()
    {
        try
        {
            Hashtable hat = new Hashtable();
            hat.Add("@college", Convert.ToString(Session["collegecode"]));
            ds = da.select_method("select distinct r.Batch_Year,d.Edu_Level from Registration r,Degree d where r.Degree_Code=d.Degree_Code and r.College_Code=@college order by r.Batch_Year desc", hat, "text");
            ddlyears.Items.Clear();
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                string batchyear = dr["Batch_Year"].ToString();
                // One setting lookup runs per row. A year registered under two levels is added if
                // either level allows it, and FindByValue stops a second copy.
                string included = batchsetting(dr["Edu_Level"].ToString());
                if (batchincluded(included, batchyear) && ddlyears.Items.FindByValue(batchyear) == null)
                    ddlyears.Items.Add(batchyear);
            }
            bindsem();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Semesters that have registrations for the selected degree, in ascending order. With no
    /// degree selected the parameter is empty, so the list ends up empty.
    /// </summary>
    public void bindsem()
    {
        Hashtable hat = new Hashtable();
        hat.Add("@degree", ddlmd.SelectedValue);
        ds = da.select_method("select distinct Current_Semester from Registration where Degree_Code=@degree and Current_Semester is not null order by Current_Semester", hat, "text");
        dddyr.DataSource = ds;
        dddyr.DataTextField = "Current_Semester";
        dddyr.DataValueField = "Current_Semester";
        dddyr.DataBind();
    }

    /// <summary>
    /// Returns the stored comma list of batch years for the level, or an empty string when no
    /// setting row exists.
    /// </summary>
    public string batchsetting(string edulevel)
    {
        DataSet dssetting = da.select_method("select LinkValue from New_InsPack_SrignetWH where LinkName=@link and user_code=@user and college_code=@college", batchsettinghat(edulevel), "text");
        return dssetting.Tables[0].Rows.Count > 0 ? dssetting.Tables[0].Rows[0][0].ToString() : "";
    }

    /// <summary>
    /// An empty list includes every year. Both sides are wrapped in commas so whole entries must
    /// match. For example, with "11,12" year 12 is found in ",11,12,", but year 1 is not, because
    /// ",1," does not occur.
    /// </summary>
    public bool batchincluded(string included, string batchyear)
    {
        return included == "" || ("," + included + ",").Contains("," + batchyear + ",");
    }

    /// <summary>
    /// Builds the parameters for the per-user, per-college setting whose LinkName is
    /// "ExamTimeBatchYearSettings" followed by the education level. batchsetting and
    /// btnbatchsetsave_click both use it, so reads and writes share one key.
    /// </summary>
    public Hashtable batchsettinghat(string edulevel)
    {
        Hashtable hat = new Hashtable();
        hat.Add("@link", "ExamTimeBatchYearSettings" + edulevel);
        hat.Add("@user", Convert.ToString(Session["usercode"]));
        hat.Add("@college", Convert.ToString(Session["collegecode"]));
        return hat;
    }

    /// <summary>
    /// Rebuilds monthhat from the invariant English month names on every call. Dropdown items are
    /// added only when ddlmmdd is empty, so repeated calls do not duplicate them.
    /// </summary>
    public void loadexamyear()
    {
        try
        {
            bool bind = ddlmmdd.Items.Count == 0;
            // Cleared first because Hashtable.Add throws on a key that is already present.
            monthhat.Clear();
            for (int m = 1; m <= 12; m++)
            {
                string monthname = System.Globalization.CultureInfo.InvariantCulture.DateTimeFormat.GetMonthName(m);
                monthhat.Add(monthname, m.ToString());
                if (bind)
                    ddlmmdd.Items.Add(new ListItem(monthname, m.ToString()));
            }
            if (bind)
            {
                // Offers three years: the current one, one before and one after. The current month
                // and year are preselected.
                for (int y = DateTime.Now.Year - 1; y <= DateTime.Now.Year + 1; y++)
                    ddlmdyyyy.Items.Add(y.ToString());
                ddlmmdd.SelectedValue = DateTime.Now.Month.ToString();
                ddlmdyyyy.SelectedValue = DateTime.Now.Year.ToString();
            }
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Appends hour choices 1 to 12 and minute choices to every time selector, then fills the AM/PM
    /// lists and the seven weekday checkboxes. Because it appends, Page_Load calls it only on the
    /// first request.
    /// </summary>
    public void loadtimeandholidays()
    {
        foreach (DropDownList ddl in new DropDownList[] { ddltheoryStartTimeamHrs, ddltheoryendtimeamHrs, ddlTheoryStartTimeHrsPm, ddlTheoryEndTimeHrsPm, ddlpracstarttimeamHrs, ddlpracendtimeamHrs, ddlpracstarttimePmHrs, ddlpracendtimePmHrs })
        {
            for (int h = 1; h <= 12; h++)
                ddl.Items.Add(h.ToString());
        }
        foreach (DropDownList ddl in new DropDownList[] { ddltheoryStartTimeamMin, ddltheoryendtimeamMin, ddlTheoryStartTimeMinPm, ddlTheoryEndTimeMinPm, ddlpracstarttimeamMin, ddlpracendtimeamMin, ddlpracstarttimePmMin, ddlpracendtimePmMin })
        {
            // ToString("00") pads to two digits, so minutes read 00, 05 up to 55, twelve choices
            // in all, which fits the h:mm parse in caltime.
            for (int m = 0; m < 60; m += 5)
                ddl.Items.Add(m.ToString("00"));
        }
        loadampm();
        // d % 7 maps 1 to Monday through 6 to Saturday, and 7 to Sunday (0). So list index i holds
        // weekday (i + 1) % 7 with value i + 1, and addexamday inverts this with ((int)DayOfWeek +
        // 6) % 7.
        for (int d = 1; d <= 7; d++)
            cbl_Holydays.Items.Add(new ListItem(((DayOfWeek)(d % 7)).ToString(), d.ToString()));
    }

    /// <summary>
    /// Clears before adding, so the four end-time meridiem lists always hold exactly "AM" and "PM".
    /// </summary>
    public void loadampm()
    {
        foreach (DropDownList ddl in new DropDownList[] { ddltheoryendtimeampm, ddlTheoryendtimePmam, ddlpracendtimeAmPm, ddlpracendtimePmAm })
        {
            ddl.Items.Clear();
            ddl.Items.Add("AM");
            ddl.Items.Add("PM");
        }
    }

    /// <summary>
    /// Rebinds the education, degree, semester and meridiem lists. loadcoll must run before bindsem
    /// because bindsem reads ddlmd.
    /// </summary>
    public void inidbinddropdown()
    {
        loadcoll();
        bindsem();
        loadampm();
    }

    /// <summary>
    /// Returns the Dept_Code of the selected degree, or an empty string when no row is found. It
    /// also replaces ds.
    /// </summary>
    public string deptcode()
    {
        Hashtable hat = new Hashtable();
        hat.Add("@degree", ddlmd.SelectedValue);
        ds = da.select_method("select Dept_Code from Degree where Degree_Code=@degree", hat, "text");
        return ds.Tables[0].Rows.Count > 0 ? ds.Tables[0].Rows[0][0].ToString() : "";
    }

    #endregion

    #region Time Table

    /// <summary>
    /// Turns a stored holiday row into session text. Status "0" means the whole day and yields
    /// "FN,AN"; any other status returns the stored description, which btnset writes as "FN" or
    /// "AN".
    /// </summary>
    public string holidaysessions(DataRow dr)
    {
        return dr["holiday_status"].ToString() == "0" ? "FN,AN" : dr["holiday_desc"].ToString();
    }

    /// <summary>
    /// Sets the shared session and nsec fields instead of returning a value. Callers read nsec
    /// right after the call.
    /// </summary>
    public void GetTotNoSec(string sess)
    {
        session = Convert.ToInt32(sess);
        nsec = (session == 1 || session == 2) ? 1 : 0;
    }

    /// <summary>
    /// Reverse lookup: returns the key of the first entry whose value equals the given string, or
    /// null when none does. Hashtable enumeration order is not fixed, so with duplicate values the
    /// key returned is arbitrary.
    /// </summary>
    public string GetCorrespondingKey(string value, Hashtable table)
    {
        foreach (DictionaryEntry entry in table)
        {
            if (Convert.ToString(entry.Value) == value)
                return Convert.ToString(entry.Key);
        }
        return null;
    }

    /// <summary>
    /// Computes the duration for one of four time groups: row 0 is theory AM, 1 theory PM, 2
    /// practical AM and 3 practical PM. The start meridiem follows the row (even rows AM, odd rows
    /// PM), and the end meridiem comes from the group's AM/PM list.
    /// </summary>
    public void caltime(int row)
    {
        DropDownList[,] time = { { ddltheoryStartTimeamHrs, ddltheoryStartTimeamMin, ddltheoryendtimeamHrs, ddltheoryendtimeamMin, ddltheoryendtimeampm }, { ddlTheoryStartTimeHrsPm, ddlTheoryStartTimeMinPm, ddlTheoryEndTimeHrsPm, ddlTheoryEndTimeMinPm, ddlTheoryendtimePmam }, { ddlpracstarttimeamHrs, ddlpracstarttimeamMin, ddlpracendtimeamHrs, ddlpracendtimeamMin, ddlpracendtimeAmPm }, { ddlpracstarttimePmHrs, ddlpracstarttimePmMin, ddlpracendtimePmHrs, ddlpracendtimePmMin, ddlpracendtimePmAm } };
        TextBox[] duration = { txtTheoryDurationam, txtTheoryDurationpm, txtpracdurationam, txtpracdurationpm };
        try
        {
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
            // Example for row 0: a start of 9:30 and an end of 12:30 PM parse as 09:30 and 12:30,
            // giving "3:00". The h\:mm format prints hours without padding and a literal colon.
            DateTime start = DateTime.ParseExact(time[row, 0].SelectedValue + ":" + time[row, 1].SelectedValue + (row % 2 == 0 ? " AM" : " PM"), "h:mm tt", culture);
            DateTime end = DateTime.ParseExact(time[row, 2].SelectedValue + ":" + time[row, 3].SelectedValue + " " + time[row, 4].SelectedValue, "h:mm tt", culture);
            // An end at or before the start clears the duration box. An unparsable selection, such
            // as an empty list, throws and shows the exception instead.
            duration[row].Text = end > start ? (end - start).ToString("h\\:mm") : "";
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Adds one timetable row for the date, using subjects whose Subject_Type is not 'Markentry'.
    /// </summary>
    public void sp(string date, string nextdate)
    {
        addexamday(date, "Subject_Type<>'Markentry'");
    }

    /// <summary>
    /// Adds one timetable row for the date, using only Markentry subjects that have a HeaderCode.
    /// </summary>
    public void spclass(string date, string nextdate)
    {
        addexamday(date, "Subject_Type='Markentry' and HeaderCode is not null");
    }

    /// <summary>
    /// Appends one Fpspread1 row for the date with the selected degree, batch and semester. FN and
    /// AN are marked "Holiday" from the checked weekdays and stored holidays; otherwise each
    /// session gets the highest-priority unplaced subject whose session matches. Earlier rows' tags
    /// are checked first, so each subject appears at most once in the grid.
    /// </summary>
    public void addexamday(string date, string subjectfilter)
    {
        try
        {
            // The date string is parsed with Convert.ToDateTime under the current culture. Callers
            // pass month/day/year text.
            DateTime day = Convert.ToDateTime(date);
            FarPoint.Web.Spread.SheetView sheet = Fpspread1.Sheets[0];
            // On the first call in a request the grid is cleared and given at least eight columns
            // with fixed headers. Later calls in the same request append rows.
            if (newtimetable)
            {
                newtimetable = false;
                // An empty grid first gets its session header built by the date mode handler.
                if (sheet.ColumnCount == 0)
                {
                    rblExamdateMode_SelectedIndexChanged(rblExamdateMode, EventArgs.Empty);
                }
                sheet.RowCount = 0;
                sheet.ColumnCount = Math.Max(sheet.ColumnCount, 8);
                string[] header = { "S.No", "Date", "Day", "Degree", "Batch", "Semester", "FN", "AN" };
                for (int c = 0; c < header.Length; c++)
                    sheet.ColumnHeader.Cells[0, c].Text = header[c];
            }
            int row = sheet.RowCount;
            sheet.RowCount = row + 1;
            sheet.Cells[row, 0].Text = (row + 1).ToString();
            sheet.Cells[row, 1].Text = day.ToString("dd-MM-yyyy");
            sheet.Cells[row, 2].Text = day.ToString("dddd");
            sheet.Cells[row, 3].Text = ddlmd.SelectedItem.Text;
            // Degree_Code is kept in the Tag because btnSave1_Click reads it from there, while the
            // cell text shows the display name.
            sheet.Cells[row, 3].Tag = ddlmd.SelectedValue;
            sheet.Cells[row, 4].Text = ddlyears.SelectedItem.Text;
            sheet.Cells[row, 5].Text = dddyr.SelectedItem.Text;
            Hashtable hat = new Hashtable();
            hat.Add("@date", day);
            // Holidays are looked up by date only, so a holiday saved in the holiday grid applies
            // to every degree.
            ds = da.select_method("select holiday_desc,holiday_status from exam_time_holiday where exam_date=@date", hat, "text");
            // The checkbox index is ((int)DayOfWeek + 6) % 7: Monday (1) gives 0 and Sunday (0)
            // gives 6, matching the order set by loadtimeandholidays. A checked weekday makes the
            // whole day a holiday.
            string holidays = cbl_Holydays.Items[((int)day.DayOfWeek + 6) % 7].Selected ? "FN,AN" : "";
            foreach (DataRow dr in ds.Tables[0].Rows)
                holidays += "," + holidaysessions(dr);
            hat.Clear();
            hat.Add("@degree", ddlmd.SelectedValue);
            hat.Add("@batch", Convert.ToInt32(ddlyears.SelectedItem.Text));
            hat.Add("@sem", Convert.ToInt32(dddyr.SelectedValue));
            // Subjects with no session count as FN. Priority, then subject code, sets the order in
            // which subjects are tried.
            DataSet dssubject = da.select_method("select subject_no,subject_code,subject_name,coalesce(session,'FN') as session from subject where degree_code=@degree and batch_year=@batch and semester=@sem and " + subjectfilter + " order by priority,subject_code", hat, "text");
            string[] sessions = { "FN", "AN" };
            for (int s = 0; s < sessions.Length; s++)
            {
                // Contains is a substring test, so any occurrence of the session name marks that
                // session as a holiday.
                if (holidays.Contains(sessions[s]))
                {
                    sheet.Cells[row, 6 + s].Text = "Holiday";
                    continue;
                }
                foreach (DataRow dr in dssubject.Tables[0].Rows)
                {
                    bool placed = false;
                    // Scans the FN and AN tags of earlier rows for this subject_no. The current
                    // row need not be scanned, because each subject has a single session.
                    for (int r = 0; r < row && !placed; r++)
                        placed = Convert.ToString(sheet.Cells[r, 6].Tag) == dr["subject_no"].ToString() || Convert.ToString(sheet.Cells[r, 7].Tag) == dr["subject_no"].ToString();
                    // Worked case: subjects A (FN, priority 1), B (FN, priority 2) and C (AN,
                    // priority 1) give day one FN = A and AN = C, and day two FN = B with AN left
                    // empty.
                    if (!placed && dr["session"].ToString() == sessions[s])
                    {
                        sheet.Cells[row, 6 + s].Text = dr["subject_code"] + " - " + dr["subject_name"];
                        // btnSave1_Click stores this subject_no tag, and the scan above uses it to
                        // skip placed subjects. Holiday cells get no tag.
                        sheet.Cells[row, 6 + s].Tag = dr["subject_no"].ToString();
                        break;
                    }
                }
            }
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    #endregion

    #region Spread

    /// <summary>
    /// Fills FpSpread1 with every subject of the college whose Subject_Type equals the ddltp
    /// selection and whose semester parity matches ddltype. "0" selects odd semesters (semester % 2
    /// = 1) and anything else selects even ones. Only Priority is editable, and Set holds a button.
    /// </summary>
    public void loadsubjectspread()
    {
        Hashtable hat = new Hashtable();
        hat.Add("@college", Convert.ToString(Session["collegecode"]));
        hat.Add("@type", ddltp.SelectedValue);
        hat.Add("@mode", ddltype.SelectedValue == "0" ? 1 : 0);
        ds = da.select_method("select s.subject_no,s.subject_code,s.subject_name,s.batch_year,s.semester,s.priority,s.session,d.Degree_Code,d.College_Code,d.Edu_Level,concat(c.Course_Name,'-',t.Dept_Name) as degree from subject s,Degree d,Course c,Department t where s.degree_code=d.Degree_Code and c.Course_Id=d.Course_Id and t.Dept_Code=d.Dept_Code and d.College_Code=@college and s.Subject_Type=@type and s.semester % 2=@mode order by d.Degree_Code,s.batch_year,s.priority,s.subject_code", hat, "text");
        FarPoint.Web.Spread.SheetView sheet = FpSpread1.Sheets[0];
        sheet.RowCount = 0;
        // Columns are cleared, and each one's cell type, back color and lock are reset, because
        // btngenerateclick sets types and colors on this same grid's columns.
        sheet.ColumnCount = 0;
        sheet.ColumnCount = 11;
        sheet.RowHeader.Visible = false;
        sheet.ColumnHeader.Cells.RowCount = 1;
        sheet.ColumnHeader.Spans.Clear();
        string[] header = { "S.No", "College", "Degree", "Education", "Batch Year", "Semester", "Subject Code", "Subject Name", "Priority", "Session", "Set" };
        for (int c = 0; c < header.Length; c++)
        {
            sheet.ColumnHeader.Cells[0, c].Text = header[c];
            // Column 8 (Priority) stays editable; all other columns are locked.
            sheet.Columns[c].Locked = c != 8;
            sheet.Columns[c].CellType = null;
            sheet.Columns[c].BackColor = Color.Empty;
        }
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            int row = sheet.RowCount;
            sheet.RowCount = row + 1;
            object[] values = { row + 1, dr["College_Code"], dr["degree"], dr["Edu_Level"], dr["batch_year"], dr["semester"], dr["subject_code"], dr["subject_name"], dr["priority"], dr["session"], "Set" };
            for (int c = 0; c < values.Length; c++)
                sheet.Cells[row, c].Text = Convert.ToString(values[c]);
            // These tags feed FpSpread1_CellClick (columns 1 to 3) and btnsaveclick (column 6), so
            // their positions must stay as they are.
            sheet.Cells[row, 1].Tag = dr["College_Code"].ToString();
            sheet.Cells[row, 2].Tag = dr["Degree_Code"].ToString();
            sheet.Cells[row, 2].Note = dr["Degree_Code"].ToString();
            sheet.Cells[row, 3].Tag = dr["Edu_Level"].ToString();
            sheet.Cells[row, 6].Tag = dr["subject_no"].ToString();
            sheet.Cells[row, 10].CellType = new FarPoint.Web.Spread.ButtonCellType();
        }
        FpSpread1.Visible = true;
    }

    /// <summary>
    /// Shows one FpSpread2 row per day from the start to the finish date, inclusive. The FN and AN
    /// button cells read "Holiday" when a stored holiday covers that session and "Exam" otherwise.
    /// A finish date before the start yields no rows.
    /// </summary>
    public void loadholidayspread()
    {
        // Both dates must be in dd-MM-yyyy form; anything else throws and the caller shows the
        // exception.
        DateTime start = DateTime.ParseExact(txtexamstartdate.Text, "dd-MM-yyyy", null);
        DateTime end = DateTime.ParseExact(txtExamFinishDate.Text, "dd-MM-yyyy", null);
        Hashtable hat = new Hashtable();
        hat.Add("@start", start);
        hat.Add("@end", end);
        ds = da.select_method("select exam_date,holiday_desc,holiday_status from exam_time_holiday where exam_date between @start and @end", hat, "text");
        FarPoint.Web.Spread.SheetView sheet = FpSpread2.Sheets[0];
        sheet.RowCount = 0;
        sheet.ColumnCount = 4;
        sheet.RowHeader.Visible = false;
        string[] header = { "Date", "Day", "FN", "AN" };
        for (int c = 0; c < header.Length; c++)
        {
            sheet.ColumnHeader.Cells[0, c].Text = header[c];
            sheet.Columns[c].Locked = true;
        }
        for (DateTime day = start; day <= end; day = day.AddDays(1))
        {
            int row = sheet.RowCount;
            sheet.RowCount = row + 1;
            sheet.Cells[row, 0].Text = day.ToString("dd-MM-yyyy");
            sheet.Cells[row, 1].Text = day.ToString("dddd");
            string holidays = "";
            foreach (DataRow dr in ds.Tables[0].Rows)
            {
                // Matching uses exact DateTime equality, so a stored exam_date with a time of day
                // other than midnight does not mark its day.
                if (Convert.ToDateTime(dr["exam_date"]) == day)
                    holidays += holidaysessions(dr);
            }
            for (int c = 2; c <= 3; c++)
            {
                sheet.Cells[row, c].CellType = new FarPoint.Web.Spread.ButtonCellType();
                // Worked case: a day with a status "0" row gets "FN,AN", so both cells read
                // "Holiday". A row with status 1 and description "AN" marks only the AN cell.
                sheet.Cells[row, c].Text = holidays.Contains(header[c]) ? "Holiday" : "Exam";
            }
        }
        FpSpread2.Visible = true;
        Button3.Visible = true;
        Button4.Visible = true;
    }

    /// <summary>
    /// Removes every stored holiday between the two date-box dates, whatever degree it was set for,
    /// because the table is keyed by date only.
    /// </summary>
    public void deleteholidays()
    {
        Hashtable hat = new Hashtable();
        hat.Add("@start", DateTime.ParseExact(txtexamstartdate.Text, "dd-MM-yyyy", null));
        hat.Add("@end", DateTime.ParseExact(txtExamFinishDate.Text, "dd-MM-yyyy", null));
        da.select_method("delete from exam_time_holiday where exam_date between @start and @end", hat, "text");
    }

    /// <summary>
    /// Lists the batch years registered under the chosen education level in FpBatchSetting, each
    /// with an Include/Exclude toggle that reflects the saved setting. With no saved setting every
    /// year reads "Include".
    /// </summary>
    public void loadbatchspread()
    {
        Hashtable hat = new Hashtable();
        hat.Add("@college", Convert.ToString(Session["collegecode"]));
        hat.Add("@edu", ddlbatchedu.SelectedValue);
        ds = da.select_method("select distinct r.Batch_Year from Registration r,Degree d where r.Degree_Code=d.Degree_Code and r.College_Code=@college and d.Edu_Level=@edu order by r.Batch_Year desc", hat, "text");
        string included = batchsetting(ddlbatchedu.SelectedValue);
        FarPoint.Web.Spread.SheetView sheet = FpBatchSetting.Sheets[0];
        sheet.RowCount = 0;
        sheet.ColumnCount = 2;
        sheet.RowHeader.Visible = false;
        sheet.ColumnHeader.Cells[0, 0].Text = "Batch Year";
        sheet.ColumnHeader.Cells[0, 1].Text = "Include";
        foreach (DataRow dr in ds.Tables[0].Rows)
        {
            int row = sheet.RowCount;
            sheet.RowCount = row + 1;
            sheet.Cells[row, 0].Text = dr["Batch_Year"].ToString();
            sheet.Cells[row, 0].Locked = true;
            sheet.Cells[row, 1].CellType = new FarPoint.Web.Spread.ButtonCellType();
            sheet.Cells[row, 1].Text = batchincluded(included, dr["Batch_Year"].ToString()) ? "Include" : "Exclude";
        }
    }

    /// <summary>
    /// Copies priority and session from the copy-from degree to each checked copy-to degree,
    /// matching subjects by subject_code, then reloads the subject grid. The source degree is
    /// skipped even if checked. The message stays "Please Select the Copy To Degree" unless at
    /// least one other degree is updated.
    /// </summary>
    public void copypriorities()
    {
        try
        {
            panel3.Visible = true;
            lblerror.Visible = true;
            lblerror.Text = "Please Select the Copy To Degree";
            foreach (ListItem li in cheklist_copyto.Items)
            {
                if (li.Selected && li.Value != ddlcpfrom.SelectedValue)
                {
                    Hashtable hat = new Hashtable();
                    hat.Add("@from", ddlcpfrom.SelectedValue);
                    hat.Add("@to", li.Value);
                    // Subjects in the target degree with no subject_code match in the source keep
                    // their current priority and session.
                    da.select_method("update subject set priority=f.priority,session=f.session from subject f where f.degree_code=@from and subject.degree_code=@to and subject.subject_code=f.subject_code", hat, "text");
                    lblerror.Text = "Copied Successfully";
                }
            }
            loadsubjectspread();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    #endregion

    #region SelectedIndexChanged

    /// <summary>
    /// The month and year selectors share setexamdates, so the date range always follows the
    /// current pair.
    /// </summary>
    protected void ddlMonth_SelectedIndexChanged(object sender, EventArgs e)
    {
        setexamdates();
    }

    protected void ddlYear_SelectedIndexChanged(object sender, EventArgs e)
    {
        setexamdates();
    }

    /// <summary>
    /// Fills the date boxes with the first and last day of the chosen month. The last day is the
    /// first of the next month minus one, so month 4 gives day 30 and month 2 gives 28 or 29
    /// depending on the year.
    /// </summary>
    public void setexamdates()
    {
        DateTime first = new DateTime(Convert.ToInt32(ddlmdyyyy.SelectedValue), Convert.ToInt32(ddlmmdd.SelectedValue), 1);
        txtexamstartdate.Text = first.ToString("dd-MM-yyyy");
        txtExamFinishDate.Text = first.AddMonths(1).AddDays(-1).ToString("dd-MM-yyyy");
    }

    /// <summary>
    /// Shows how many weekdays are checked, for example 2 when Saturday and Sunday are both ticked.
    /// </summary>
    protected void cblHolidays_SelectedIndexChanged(object sender, EventArgs e)
    {
        txtHolidays.Text = cbl_Holydays.Items.Cast<ListItem>().Count(li => li.Selected).ToString();
    }

    /// <summary>
    /// Each time selector handler recomputes the duration of its own group. The number passed is
    /// the row index caltime uses.
    /// </summary>
    protected void ddltheoryStartTimeamHrs_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(0);
    }

    protected void ddltheoryStartTimeamMin_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(0);
    }

    protected void ddltheoryendtimeamHrs_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(0);
    }

    protected void ddltheoryendtimeamMin_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(0);
    }

    protected void ddltheoryendtimeampm_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(0);
    }

    protected void ddlTheoryStartTimeHrsPm_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(1);
    }

    protected void ddlTheoryStartTimeMinPm_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(1);
    }

    protected void ddlTheoryEndTimeHrsPm_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(1);
    }

    protected void ddlTheoryEndTimeMinPm_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(1);
    }

    protected void ddlpracstarttimeamHrs_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(2);
    }

    protected void ddlpracstarttimeamMin_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(2);
    }

    protected void ddlpracendtimeamHrs_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(2);
    }

    protected void ddlpracendtimeamMin_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(2);
    }

    protected void ddlpracendtimeAmPm_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(2);
    }

    protected void ddlpracstarttimePmHrs_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(3);
    }

    protected void ddlpracstarttimePmMin_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(3);
    }

    protected void ddlpracendtimePmHrs_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(3);
    }

    protected void ddlpracendtimePmMin_SelectedIndexChanged(object sender, EventArgs e)
    {
        caltime(3);
    }

    /// <summary>
    /// A new degree changes both the semester list and the department whose lock state the button
    /// shows.
    /// </summary>
    protected void ddlmd_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            bindsem();
            checkunilock(deptcode());
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    protected void ddleduselectvl(object sender, EventArgs e)
    {
        try
        {
            bindsem();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Flips a clicked cell between "Exam" and "Holiday" in the grid only. Nothing is stored until
    /// btnset runs.
    /// </summary>
    protected void FpSpread2_command(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        FarPoint.Web.Spread.Cell cell = FpSpread2.Sheets[0].Cells[e.Row, e.Column];
        cell.Text = cell.Text == "Exam" ? "Holiday" : "Exam";
    }

    /// <summary>
    /// Switching between odd and even semesters reloads the subject grid.
    /// </summary>
    protected void ddltype_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            loadsubjectspread();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Paints the active row with the selection color and clears every other row, so only one row
    /// looks highlighted. btnremove and btnkclick act on this active row.
    /// </summary>
    protected void FpSpread1_SelectedIndexChanged(object sender, EventArgs e)
    {
        FarPoint.Web.Spread.SheetView sheet = FpSpread1.Sheets[0];
        for (int r = 0; r < sheet.RowCount; r++)
        {
            for (int c = 0; c < sheet.ColumnCount; c++)
                sheet.Cells[r, c].BackColor = r == sheet.ActiveRow ? sheet.SelectionBackColor : Color.Empty;
        }
    }

    /// <summary>
    /// Restricts the copy-from and copy-to degree lists to the chosen education level and keeps
    /// panel3 open across the postback.
    /// </summary>
    protected void ddledusel(object sender, EventArgs e)
    {
        try
        {
            panel3.Visible = true;
            binddegree(ddledu.SelectedValue);
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// The select-all box checks or clears every copy-to degree, then refreshes the summary text
    /// through the checklist handler.
    /// </summary>
    protected void checkcopyto_CheckedChanged(object sender, EventArgs e)
    {
        foreach (ListItem li in cheklist_copyto.Items)
            li.Selected = checkcopyto.Checked;
        cheklist_copyto_SelectedIndexChanged(sender, e);
    }

    protected void cheklist_copyto_SelectedIndexChanged(object sender, EventArgs e)
    {
        panel3.Visible = true;
        int count = cheklist_copyto.Items.Cast<ListItem>().Count(li => li.Selected);
        // Shows "Degree (3)" when three degrees are checked and "--Select--" when none are.
        txt_copy.Text = count == 0 ? "--Select--" : "Degree (" + count + ")";
    }

    protected void ddlbatchedu_SelectedIndexChanged(object sender, EventArgs e)
    {
        try
        {
            loadbatchspread();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Toggles a batch year between "Include" and "Exclude" in the grid. btnbatchsetsave_click
    /// stores the result.
    /// </summary>
    protected void FpBatchSetting_command(object sender, FarPoint.Web.Spread.SpreadCommandEventArgs e)
    {
        FarPoint.Web.Spread.Cell cell = FpBatchSetting.Sheets[0].Cells[e.Row, e.Column];
        cell.Text = cell.Text == "Include" ? "Exclude" : "Include";
    }

    #endregion

    /// <summary>
    /// Handler for the copy button; copypriorities does all the work.
    /// </summary>
    protected void bntcopytoexam(object sender, EventArgs e)
    {
        copypriorities();
    }



    #region TextChanged
    public void txtExamFinishDate_TextChanged(object sender, EventArgs e)
    {
        string txtnoofholdays = string.Empty;
        string[] hols = null;
        double dayscount = 0;

        txtnoofholdays = txtHolidays.Text;
        // A comma-separated entry in txtHolidays is replaced by its number of parts, so "6,7"
        // becomes "2".
        if (txtnoofholdays.Contains(','))
        {
            hols = txtnoofholdays.Split(',');
            txtHolidays.Text = hols.Length.ToString();
        }
        txtnoofholdays = txtHolidays.Text;
        if (txtnoofholdays.Trim() != "")
        {
            // dayscount is the holiday count plus one. Non-numeric text throws a FormatException
            // here.
            dayscount = Convert.ToDouble(txtnoofholdays) + 1;
        }
        DateTime dtstart = new DateTime();
        DateTime dtend = new DateTime();
        // When either box is empty, both dates keep the DateTime default and the span works out to
        // zero days.
        if (txtexamstartdate.Text.Trim() != "" && txtExamFinishDate.Text.Trim() != "")
        {
            // The dd-MM-yyyy text is reordered to month/day/year before Convert.ToDateTime parses
            // it.
            string[] dsplit = txtexamstartdate.Text.Split('-');
            dtstart = Convert.ToDateTime(dsplit[1] + '/' + dsplit[0] + '/' + dsplit[2]);

            string[] dsplit1 = txtExamFinishDate.Text.Split('-');
            dtend = Convert.ToDateTime(dsplit1[1] + '/' + dsplit1[0] + '/' + dsplit1[2]);
        }

        TimeSpan t = dtend.Subtract(dtstart);
        double dayss = t.TotalDays;
        //No of days for Exam Includes Holidays
        dayss = dayss + 1;
        //Exam Days Without Holidays

        dayss = dayss - dayscount;
    }
    #endregion

    #region btn_Click


    /// <summary>
    /// Generates the timetable for the selected degree, batch year and semester over the chosen
    /// date range. It requires a positive student count and checks that stored holidays in the
    /// range start on the start date and run without gaps. For each day it then writes date headers
    /// to FpSpread1 and adds a row to Fpspread1 through sp or spclass. A rejected range reopens the
    /// holiday settings panel and returns.
    /// </summary>
    public void btngenerateclick(object sender, EventArgs e)
    {
        try
        {
            FpSpread1.Visible = true;
            div2.Visible = false;
            div3.Visible = false;

            string monthname1;
            string yearname;
            if (ddlmmdd.SelectedItem.Value == "1")
            {
                monthname1 = "01";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "2")
            {
                monthname1 = "02";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "3")
            {
                monthname1 = "03";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "4")
            {
                monthname1 = "04";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "5")
            {
                monthname1 = "05";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "6")
            {
                monthname1 = "06";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "7")
            {
                monthname1 = "07";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "8")
            {
                monthname1 = "08";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "9")
            {
                monthname1 = "09";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "10")
            {
                monthname1 = "10";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "11")
            {
                monthname1 = "11";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else if (ddlmmdd.SelectedItem.Value == "12")
            {
                monthname1 = "12";
                yearname = ddlmdyyyy.SelectedItem.Text;
            }
            else
            {
                monthname1 = "";
                yearname = "";
            }

            // Without a Degree_code query-string parameter, ToString is called on null and the
            // resulting exception is shown through errmsg.
            string querydegreecode = Request.QueryString["Degree_code"].ToString();
            string leveltype = string.Empty;
            string sqlcommand;
            string sqlcommand1;
            string sqlcommand2;
            // Every branch reads degreetype from the first row of a union over Degree. leveltype
            // ends as "3" only when that first value is "3", and as "1" in every other case,
            // including when there are no rows.
            if (querydegreecode == "50" || querydegreecode == "63")
            {
                sqlcommand = "(Select distinct top 4 SUBSTRING(Edu_Level,0,CHARINDEX('-',Edu_Level,1))as degreetype  from Degree where Edu_Level ='UG' AND College_Code='" + Session["collegecode"] + "') union (Select distinct top 4 SUBSTRING(Edu_Level,CHARINDEX('-',Edu_Level,1)+1,LEN(Edu_Level))as degreetype from Degree where Edu_Level ='PG' AND College_Code='" + Session["collegecode"] + "')";
                ds.Clear();
                ds = da.select_method_wo_parameter(sqlcommand, "text");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    leveltype = ds.Tables[0].Rows[0]["degreetype"].ToString();
                    if (leveltype == "3")
                    {
                        leveltype = "3";
                        sqlcommand1 = "";
                        sqlcommand2 = "";
                    }
                    else if (leveltype == "1")
                    {
                        leveltype = "1";
                        sqlcommand1 = " and Course.Degree_Code IN ('20','28')";
                        sqlcommand2 = " and ed.degree_code IN ('20','28')";
                    }
                    else
                    {
                        leveltype = "1";
                        sqlcommand1 = "";
                        sqlcommand2 = "";

                    }

                }
                else
                {
                    leveltype = "1";
                    sqlcommand1 = "";
                    sqlcommand2 = "";
                }
            }
            else if (querydegreecode == "8" || querydegreecode == "64")
            {
                sqlcommand = "(Select distinct top 4 SUBSTRING(Edu_Level,0,CHARINDEX('-',Edu_Level,1))as degreetype  from Degree where Dept_Code='38' AND Edu_Level ='UG' AND College_Code='" + Session["collegecode"] + "') union (Select distinct top 4 SUBSTRING(Edu_Level,CHARINDEX('-',Edu_Level,1)+1,LEN(Edu_Level))as degreetype from Degree where Dept_Code='38' AND Edu_Level ='PG' AND College_Code='" + Session["collegecode"] + "')";
                ds.Clear();
                ds = da.select_method_wo_parameter(sqlcommand, "text");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    leveltype = ds.Tables[0].Rows[0]["degreetype"].ToString();
                    if (leveltype == "3")
                    {
                        leveltype = "3";
                        sqlcommand1 = " and Course.Degree_Code='69'";
                        sqlcommand2 = " and ed.degree_code='69'";
                    }
                    else if (leveltype == "1")
                    {
                        leveltype = "1";
                        sqlcommand1 = " and Course.Degree_Code IN ('22','20','28')";
                        sqlcommand2 = " and ed.degree_code IN ('22','20','28')";
                    }
                    else
                    {
                        leveltype = "1";
                        sqlcommand1 = "";
                        sqlcommand2 = "";
                    }


                }
                else
                {
                    leveltype = "1";
                    sqlcommand1 = "";
                    sqlcommand2 = "";
                }

            }
            else
            {
                sqlcommand = "(Select distinct top 4 SUBSTRING(Edu_Level,0,CHARINDEX('-',Edu_Level,1))as degreetype  from Degree where Dept_Code='38' AND Edu_Level ='UG' AND College_Code='" + Session["collegecode"] + "') union (Select distinct top 4 SUBSTRING(Edu_Level,CHARINDEX('-',Edu_Level,1)+1,LEN(Edu_Level))as degreetype from Degree where Dept_Code='38' AND Edu_Level ='PG' AND College_Code='" + Session["collegecode"] + "')";
                ds.Clear();
                ds = da.select_method_wo_parameter(sqlcommand, "text");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    leveltype = ds.Tables[0].Rows[0]["degreetype"].ToString();
                    if (leveltype == "3")
                    {
                        leveltype = "3";
                        sqlcommand1 = " and Course.Degree_Code='69'";
                        sqlcommand2 = " and ed.degree_code='69'";
                    }
                    else if (leveltype == "1")
                    {
                        leveltype = "1";
                        sqlcommand1 = " and Course.Degree_Code IN ('22','20','28')";
                        sqlcommand2 = " and ed.degree_code IN ('22','20','28')";
                    }
                    else
                    {
                        leveltype = "1";
                        sqlcommand1 = "";
                        sqlcommand2 = "";
                    }
                }
                else
                {
                    leveltype = "1";
                    sqlcommand1 = "";
                    sqlcommand2 = "";
                }
            }

            string batchdgr;
            string singlesubject3;
            string batchAryear;
            string franfinal;
            string franfinal1;
            string sqlsubjectcount = "";
            ds.Clear();
            ds = da.select_method_wo_parameter(sqlsubjectcount, "text");
            if (ds.Tables[0].Rows.Count > 0)
            {
                    // Both arms assign the same values, so batchAryear is "2" either way. spclass
                    // is chosen later only when the selected batch year text equals it and
                    // leveltype is not "3".
                    singlesubject3 = ">0";
                    batchAryear = "2";
                    franfinal = "3";
                    franfinal1 = "10";
            }
            else
            {
                singlesubject3 = ">0";
                batchAryear = "2";
                franfinal = "3";
                franfinal1 = "10";
            }
            string batch_Acad_stif;
            string examdate_stif;
            string holyday_stif;
            string Normalstaff_stif;
            string extrastaff_stif;
            string Noofstud_stif;
            int Noofstudent;

            batch_Acad_stif = ddlyears.SelectedItem.Text;
            examdate_stif = txtexamstartdate.Text;
            Noofstud_stif = txtnoofstudent.Text;
            int holiday = txtHolidays.Text.Trim() != "" ? Convert.ToInt32(txtHolidays.Text) : 0;
            int totexdays = 0;
            Normalstaff_stif = "";
            extrastaff_stif = "";
            holyday_stif = cbl_Holydays.SelectedIndex.ToString();
            DateTime dayscount = new DateTime();
            string fromday = string.Empty;
            string todday = string.Empty;
            string fromday1;
            string todday1;
            // An empty box counts as 0. A value of 0 or less stops generation with a message, and
            // non-numeric text throws.
            Noofstudent = Noofstud_stif.Trim() != "" ? Convert.ToInt32(Noofstud_stif) : 0;

            if (Noofstudent <= 0)
            {
                lblerror.Visible = true;
                lblerror.Text = "Please Enter No of Student";
            }
            else
            {
                DataSet exdatecount = da.select_method_wo_parameter("select datediff(day,Exam_StartDate,Exam_EndDate)as exdays from coe_semester_detail where Batch_Year='" + EscapeSqlValue(ddlyears.SelectedItem.Text) + "' and Degree_Code='" + EscapeSqlValue(ddlmd.SelectedValue) + "' and Current_Semester ='" + EscapeSqlValue(dddyr.Text.ToString()) + "'", "text");

                if (exdatecount.Tables[0].Rows.Count > 0)
                {
                    totexdays = Convert.ToInt16(exdatecount.Tables[0].Rows[0]["exdays"]);
                    totexdays = totexdays + 1;
                }

                // Both dates are parsed as dd-MM-yyyy. dy1 keeps the start as month/day/year text
                // for the SQL literals below.
                DateTime fdate = DateTime.ParseExact(txtexamstartdate.Text, "dd-MM-yyyy", System.Globalization.CultureInfo.CurrentCulture);
                DateTime dt = fdate;
                string dy1 = dt.ToString("MM/dd/yyy");
                DateTime tdate = DateTime.ParseExact(txtExamFinishDate.Text, "dd-MM-yyyy", System.Globalization.CultureInfo.CurrentCulture);
                DateTime dt1 = tdate;
                string date1 = fdate.ToString("dd");
                string date2 = tdate.ToString("dd");
                string date11 = fdate.ToString("dd/MM/yyy");
                DateTime rowDate = DateTime.MinValue;
                fromday1 = date1;
                // fromday2 and todday2 are the day-of-month numbers of the start and finish dates.
                int fromday2 = Convert.ToInt32(fromday1);
                todday1 = date2;
                int todday2 = Convert.ToInt32(todday1);
                DateTime start = DateTime.ParseExact(date11, "dd/MM/yyyy", null);
                // Selects holidays in the range that fall on dates already in exam_timetable for
                // this degree, batch and semester.
                string get = "select a.Exam_Date,a.holiday_desc,a.holiday_status  from exam_timetable e,exam_time_holiday a where a.exam_date=e.exam_date and e.degree_code='" + EscapeSqlValue(ddlmd.SelectedValue) + "' and e.Batch_Year='" + EscapeSqlValue(ddlyears.SelectedValue) + "' and e.Current_Semester='" + EscapeSqlValue(dddyr.Text.ToString()) + "' and a.Exam_Date between '" + dy1 + "' and '" + dt1.ToString("MM/dd/yyy") + "'";
                str2 = get;
                ds = da.select_method_wo_parameter(str2, "Text");
                if (ds.Tables[0].Rows.Count > 0)
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        string dt2 = ds.Tables[0].Rows[i]["exam_date"].ToString();
                        // The gap fill counts from the start date for the first holiday and from
                        // the day after the previous holiday for later ones.
                        if (i == 0)
                        {
                            dayscount = fdate;
                        }
                        else
                        {
                            dayscount = rowDate.AddDays(1);
                        }
                        string getMonthName = dayscount.ToString("MM");

                        DataSet dsmontname = da.select_method_wo_parameter("Select * from tbl_programme_Notes_Assignment where Date_of_Editing between '" + dayscount.ToString("MM/dd/yyyy") + "' and '" + dayscount.ToString("MM/dd/yyyy") + "' and  ( Month_Column = '" + dayscount.ToString("MMMM") + "' OR  Month_Column = '" + getMonthName + "')", "text");
                        rowDate = Convert.ToDateTime(ds.Tables[0].Rows[i]["exam_date"]);
                        holidayname = ds.Tables[0].Rows[i]["holiday_desc"].ToString();
                        holyday_stif = ds.Tables[0].Rows[i]["holiday_status"].ToString();
                        // dt is set to the start date only for the first holiday. After that it
                        // keeps advancing from where the previous gap fill stopped.
                        if (i <= 0)
                        {
                            dt = dayscount;
                        }

                        // Writes headers for each day before the holiday. The loop stops with dt
                        // equal to the holiday date when the holiday falls on or after dt.
                        while (dt < rowDate)
                        {
                            // Every header write here targets column SheetCorner.ColumnCount and
                            // the column after it. Nothing in this loop changes that index, so
                            // each day writes into the same pair of columns.
                            FpSpread1.Sheets[0].SetColumnSpan(0, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                            FpSpread1.Sheets[0].SetColumnSpan(1, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                            FpSpread1.Sheets[0].SetColumnSpan(2, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                            FpSpread1.Sheets[0].ColumnHeader.Cells[0, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = dt.ToString("dd-MM-yyyy");
                            FpSpread1.Sheets[0].ColumnHeader.Cells[1, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = dt.ToString("dddd");
                            FpSpread1.Sheets[0].ColumnHeader.Cells[1, FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Text = "Note";
                            FpSpread1.Sheets[0].ColumnHeader.Cells[2, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = "Thread - 1";
                            FpSpread1.Sheets[0].ColumnHeader.Cells[2, FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Text = "Thread - 2";
                            dt = dt.AddDays(1);

                        }

                        FpSpread1.Sheets[0].SetColumnSpan(0, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                        FpSpread1.Sheets[0].SetColumnSpan(1, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                        FpSpread1.Sheets[0].SetColumnSpan(2, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                        FpSpread1.Sheets[0].ColumnHeader.Cells[0, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = dt2;
                        FpSpread1.Sheets[0].ColumnHeader.Cells[1, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = rowDate.ToString("dddd");
                        FpSpread1.Sheets[0].ColumnHeader.Cells[1, FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Text = "Note";
                        FpSpread1.Sheets[0].ColumnHeader.Cells[2, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = "Thread - 1";
                        FpSpread1.Sheets[0].ColumnHeader.Cells[2, FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Text = "Thread - 2";
                        // Status "0" (whole day) locks both text columns; any other status leaves
                        // them editable.
                        if (holyday_stif == "0")
                        {
                            FarPoint.Web.Spread.TextCellType txt1 = new FarPoint.Web.Spread.TextCellType();
                            FarPoint.Web.Spread.TextCellType txt2 = new FarPoint.Web.Spread.TextCellType();
                            FarPoint.Web.Spread.TextCellType txt3 = new FarPoint.Web.Spread.TextCellType();
                            FarPoint.Web.Spread.TextCellType txt4 = new FarPoint.Web.Spread.TextCellType();
                            txt1.MaxLength = 20;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].CellType = txt1;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].CellType = txt2;
                            txt3.MaxLength = 1500;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].CellType = txt3;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].CellType = txt4;
                            if (Normalstaff_stif == "")
                            {
                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Locked = true;
                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Locked = true;
                            }
                            else
                            {
                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Locked = true;
                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Locked = true;
                            }
                        }
                        else
                        {
                            FarPoint.Web.Spread.TextCellType txt1 = new FarPoint.Web.Spread.TextCellType();
                            FarPoint.Web.Spread.TextCellType txt2 = new FarPoint.Web.Spread.TextCellType();
                            FarPoint.Web.Spread.TextCellType txt3 = new FarPoint.Web.Spread.TextCellType();
                            FarPoint.Web.Spread.TextCellType txt4 = new FarPoint.Web.Spread.TextCellType();
                            txt1.MaxLength = 20;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].CellType = txt1;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].CellType = txt2;
                            txt3.MaxLength = 1500;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].CellType = txt3;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].CellType = txt4;
                            if (Normalstaff_stif == "")
                            {
                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Locked = false;
                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Locked = false;
                            }
                            else
                            {
                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Locked = false;
                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Locked = false;
                            }

                        }

                        FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 2].CellType = null;
                        // The column after the pair is colored green for the first holiday and
                        // white for the rest, and is locked in both cases.
                        if (i == 0)
                        {
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 2].BackColor = Color.Green;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 2].Locked = true;
                        }
                        else
                        {
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 2].BackColor = Color.White;
                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 2].Locked = true;
                        }
                        FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Width = 150;
                        FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Width = 150;
                    }
                    // to check all holiday date
                    string query = "select * from exam_time_holiday where exam_date between '" + dy1 + "' and '" + dt1.ToString("MM/dd/yyy") + "' order by exam_date";
                    // Reads every holiday in the range, not only those already on the timetable,
                    // to validate the range.
                    DataSet ds1 = da.select_method_wo_parameter(query, "Text");

                    DateTime Rowdate = DateTime.MinValue;
                    if (ds1.Tables[0].Rows.Count > 0)
                    {

                        Rowdate = Convert.ToDateTime(ds1.Tables[0].Rows[0]["exam_date"]);
                        // The earliest holiday must fall on the start date, compared as MM/dd/yyy
                        // text. Otherwise the settings panel reopens, the date boxes are restored
                        // and generation stops.
                        if (dy1 != Rowdate.ToString("MM/dd/yyy"))
                        {
                            lblerror.Visible = true;
                            lblerror.Text = "No Exam Holiday With in the Given Dates Please Enter the Dates Again.";
                            btnsetting_Click1(sender, e);
                            txtexamstartdate.Text = fdate.ToString("dd-MM-yyyy");
                            txtExamFinishDate.Text = dt1.ToString("dd-MM-yyyy");
                            return;
                        }
                        else
                        {
                            if (dt1.Date > Rowdate.Date)
                            {
                                for (int i = 1; i < ds1.Tables[0].Rows.Count; i++)
                                {
                                    DataRow dr = ds1.Tables[0].Rows[i];
                                    DateTime Rowdate1 = Convert.ToDateTime(dr["exam_date"]);
                                    DateTime Rowdate2 = Convert.ToDateTime(ds1.Tables[0].Rows[i - 1]["exam_date"]);
                                    // Holidays must fall on consecutive days. With holidays on the
                                    // start date, the next day and three days after the start, the
                                    // third row is not the day after the second, so the range is
                                    // rejected.
                                    if (Rowdate2.AddDays(1) != Rowdate1)
                                    {
                                        lblerror.Visible = true;
                                        lblerror.Text = "No Exam Holiday With in the Given Dates Please Enter the Dates Again.";
                                        btnsetting_Click1(sender, e);
                                        txtexamstartdate.Text = fdate.ToString("dd-MM-yyyy");
                                        txtExamFinishDate.Text = dt1.ToString("dd-MM-yyyy");
                                        return;
                                    }
                                }
                            }
                        }
                    }
                    // Both arms apply the same test: the range is rejected when both the year and
                    // the month of the earliest holiday differ from the selected year and month.
                    if (Convert.ToDateTime(dy1).AddDays(1) == Rowdate && ds1.Tables[0].Rows.Count == 0)
                    {
                        if (ddlmdyyyy.SelectedValue != Convert.ToString(Rowdate.Date.Year) && ddlmmdd.SelectedValue != Convert.ToString(Rowdate.Date.Month))
                        {
                            lblerror.Visible = true;
                            lblerror.Text = "No Exam Holiday With in the Given Dates Please Enter the Dates Again.";
                            btnsetting_Click1(sender, e);
                            txtexamstartdate.Text = fdate.ToString("dd-MM-yyyy");
                            txtExamFinishDate.Text = dt1.ToString("dd-MM-yyyy");
                            return;
                        }
                    }
                    else
                    {
                        if (ddlmdyyyy.SelectedValue != Convert.ToString(Rowdate.Date.Year) && ddlmmdd.SelectedValue != Convert.ToString(Rowdate.Date.Month))
                        {
                            lblerror.Visible = true;
                            lblerror.Text = "No Exam Holiday With in the Given Dates Please Enter the Dates Again.";
                            btnsetting_Click1(sender, e);
                            txtexamstartdate.Text = fdate.ToString("dd-MM-yyyy");
                            txtExamFinishDate.Text = dt1.ToString("dd-MM-yyyy");
                            return;
                        }
                    }

                }
                lblerror.Visible = false;
                // dt is the start date when no joined holiday rows were read. Otherwise it is
                // where the gap fill stopped, which is the last holiday date when rows arrive in
                // date order. One day is generated for each date from dt through the finish date.
                if (dt <= dt1 || dt <= start)
                {
                    while (dt <= dt1)
                    {
                        OperationFlag = true;
                        string byear = ddlmdyyyy.SelectedItem.Text;
                        if (ddlmmdd.SelectedValue == "2")
                        {

                            if (Convert.ToInt32(byear) % 4 == 0)
                            {

                                if (fromday2 > 28 && todday2 <= 29)
                                {
                                    startDate1 = "In Possible";
                                }
                            }
                            else
                            {
                                if (fromday2 > 27 && todday2 <= 28)
                                {
                                    startDate1 = "In Possible";
                                }
                            }
                        }
                        else if (ddlmmdd.SelectedValue == "01" || ddlmmdd.SelectedValue == "03" || ddlmmdd.SelectedValue == "05" || ddlmmdd.SelectedValue == "07" || ddlmmdd.SelectedValue == "08" || ddlmmdd.SelectedValue == "10" || ddlmmdd.SelectedValue == "12")
                        {
                            if (fromday2 == 31 && todday2 == 30)
                            {

                            }
                            else
                            {
                                if (fromday1 == "31" || todday1 == "31")
                                {
                                    startDate1 = "In Possible";
                                }
                            }
                        }
                        else
                        {
                            if (fromday1 == "31" || todday1 == "31")
                            {
                                startDate1 = "In Possible";
                            }
                        }
                        Fpspread1.Visible = true;
                        Label5d.Visible = false; txtno.Visible = false;
                        ddlmmdd.Visible = false;
                        // Writes the date header in row 0 and the short weekday name in row 1 for
                        // the day being generated, again at column SheetCorner.ColumnCount.
                        FpSpread1.Sheets[0].SetColumnSpan(0, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                        FpSpread1.Sheets[0].SetColumnSpan(1, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                        FpSpread1.Sheets[0].SetColumnSpan(2, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                        FpSpread1.Sheets[0].ColumnHeader.Cells[0, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = dt.ToString("dd-MM-yyyy");
                        FpSpread1.Sheets[0].ColumnHeader.Cells[1, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = dt.ToString("ddd");
                        FpSpread1.Sheets[0].ColumnHeader.Cells[1, FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Text = "Note";
                        FpSpread1.Sheets[0].ColumnHeader.Cells[2, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = "Thread - 1";
                        FpSpread1.Sheets[0].ColumnHeader.Cells[2, FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Text = "Thread - 2";

                        // Header rows are added only on the spclass path: one FpSpread1 row per
                        // distinct header_id of Markentry subjects in the selected semester.
                        if (batch_Acad_stif == batchAryear && leveltype != "3")
                        {
                            string headercs = "select distinct header_id from subject where Subject_Type ='Markentry' and semester='" + EscapeSqlValue(dddyr.SelectedValue.ToString()) + "'";

                            bool check = false;
                            DataSet dsheader = da.select_method_wo_parameter(headercs, "text");

                            if (dsheader.Tables[0].Rows.Count > 0)
                            {
                                for (int i = 0; i < dsheader.Tables[0].Rows.Count; i++)
                                {
                                    check = true;
                                    FpSpread1.Sheets[0].RowCount = FpSpread1.Sheets[0].RowCount + 1;
                                    int headerid = Convert.ToInt32(dsheader.Tables[0].Rows[i]["header_id"]);
                                    string header = da.GetFunctionv("select Header_Name from Mark_HeaderName where Header_ID  in ('" + headerid + "') ");
                                    // Counts end-semester timetable entries on this date for this
                                    // degree, semester, batch and header. The row's header name
                                    // and column setup are written only when at least one such
                                    // entry exists.
                                    string Loading = "select count(e.Exam_Date) from exam_timetable e,exam_time_subject s,subject u where e.end_semester=1 and e.exam_code=s.exam_code and s.subject_no=u.subject_no and e.Exam_Date='" + dt.ToString("MM/dd/yyyy") + "' and e.degree_code='" + EscapeSqlValue(ddlmd.SelectedValue) + "' and e.Current_Semester='" + EscapeSqlValue(dddyr.SelectedItem.Text) + "' and e.Batch_Year='" + EscapeSqlValue(ddlyears.SelectedItem.Text) + "' and u.HeaderCode ='" + headerid + "'";
                                    ds = da.select_method_wo_parameter(Loading, "Text");
                                    if (ds.Tables[0].Rows.Count > 0)
                                    {
                                        int Loadingduty = Convert.ToInt32(ds.Tables[0].Rows[0][0]);
                                        if (Loadingduty >= 1)
                                        {
                                            Label5d.Visible = false; txtno.Visible = false;
                                            ddlmmdd.Visible = false;
                                            FpSpread1.Sheets[0].Cells[FpSpread1.Sheets[0].RowCount - 1, 0].Text = header;
                                            FpSpread1.Sheets[0].Cells[FpSpread1.Sheets[0].RowCount - 1, 0].HorizontalAlign = HorizontalAlign.Left;
                                            FpSpread1.Sheets[0].Cells[FpSpread1.Sheets[0].RowCount - 1, 0].Locked = true;
                                            FpSpread1.Sheets[0].ColumnHeader.Cells[0, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Tag = dt;
                                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Locked = true;
                                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Locked = true;
                                            FpSpread1.Sheets[0].ColumnHeader.Cells[0, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Font.Size = FontUnit.Medium;
                                            FpSpread1.Sheets[0].ColumnHeader.Cells[0, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Font.Bold = true;
                                            FpSpread1.Sheets[0].ColumnHeader.Cells[0, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Font.Name = "Book Antiqua";
                                            FpSpread1.Sheets[0].Cells[FpSpread1.Sheets[0].RowCount - 1, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Tag = dt.ToString("dddd");
                                            FpSpread1.Sheets[0].Cells[FpSpread1.Sheets[0].RowCount - 1, FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Text = "Note";
                                            FpSpread1.Sheets[0].Cells[FpSpread1.Sheets[0].RowCount - 1, FpSpread1.Sheets[0].SheetCorner.ColumnCount].Text = "Thread - 1";
                                            FpSpread1.Sheets[0].Cells[FpSpread1.Sheets[0].RowCount - 1, FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Text = "Thread - 2";
                                            FarPoint.Web.Spread.TextCellType txt1 = new FarPoint.Web.Spread.TextCellType();
                                            FarPoint.Web.Spread.TextCellType txt2 = new FarPoint.Web.Spread.TextCellType();
                                            txt1.MaxLength = 20;
                                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].CellType = txt1;
                                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].CellType = txt2;
                                            // check is set to true at the top of each header
                                            // iteration, so the columns are unlocked here and
                                            // locked again only when holyday_stif is "0".
                                            if (check == true)
                                            {
                                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Locked = false;
                                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Locked = false;

                                            }
                                            else
                                            {
                                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Locked = true;
                                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Locked = true;
                                            }
                                            // holyday_stif holds the status of the last holiday
                                            // row read above. When no rows were read, it holds the
                                            // index of the first checked weekday from
                                            // cbl_Holydays.SelectedIndex, so with Monday checked
                                            // first it is "0" and locks the columns.
                                            if (holyday_stif == "0")
                                            {
                                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Locked = true;
                                                FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Locked = true;

                                            }
                                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 2].CellType = null;
                                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 2].BackColor = Color.White;
                                            FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 2].Locked = true;
                                        }
                                    }
                                    FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount].Width = 150;
                                    FpSpread1.Sheets[0].Columns[FpSpread1.Sheets[0].SheetCorner.ColumnCount + 1].Width = 150;
                                }
                                FpSpread1.Sheets[0].SetColumnSpan(0, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                                FpSpread1.Sheets[0].SetColumnSpan(1, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);
                                FpSpread1.Sheets[0].SetColumnSpan(2, FpSpread1.Sheets[0].SheetCorner.ColumnCount, 2);

                            }
                        }
                        // Chooses the subject filter for the day: Markentry subjects on the
                        // spclass path, and all other subjects through sp. Each call appends one
                        // Fpspread1 row for dt.
                        if (batch_Acad_stif == batchAryear && leveltype != "3")
                        {
                            spclass(dt.ToString("MM/dd/yyy"), dt.AddDays(1).ToString("MM/dd/yyy"));
                        }
                        else
                        {
                            sp(dt.ToString("MM/dd/yyy"), dt.AddDays(1).ToString("MM/dd/yyy"));
                        }
                        dt = dt.AddDays(1);
                    }
                }

                // The save and print buttons appear only when FpSpread1 has rows. Rows appended to
                // Fpspread1 by sp and spclass are not counted here.
                if (FpSpread1.Sheets[0].RowCount > 0)
                {
                    Label5d.Visible = false; txtno.Visible = false;
                    ddlmmdd.Visible = false;

                    btnSave1.Visible = true;
                    btnSave1.Enabled = true;
                    div4.Visible = false;
                    Button3.Visible = true;
                    Button4.Visible = true;
                    lblmsg.Visible = false;
                    Fpspread1.Visible = true;
                    Label5d.Visible = false; txtno.Visible = false;
                   
                    lblerror.Visible = false;
                    btnDayPrint.Visible = true;

                    ddlmmdd.Visible = false;
                    genEnabled = false;

                }
            }

        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Opens the holiday settings panel and hides the other panels. The dropdowns are bound only if
    /// ddlmd is still empty, and the lock caption is refreshed for the selected degree's
    /// department. btngenerateclick also calls this to reopen the panel after rejecting a range.
    /// </summary>
    protected void btnsetting_Click1(object sender, EventArgs e)
    {
        try
        {
            panel4.Visible = true;
            pnlvisible.Visible = false;
            panel6.Visible = false;
            BatchSetPanel.Visible = false;
            lblmsg.Visible = false;
            if (ddlmd.Items.Count == 0)
                inidbinddropdown();
            checkunilock(deptcode());
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Closes the holiday settings panel and returns to the main view.
    /// </summary>
    protected void btnc_click(object sender, EventArgs e)
    {
        panel4.Visible = false;
        pnlvisible.Visible = true;
    }

    /// <summary>
    /// Both dates are required before the holiday grid is built. If either is missing, the grid is
    /// hidden and a message is shown.
    /// </summary>
    protected void btnokclick(object sender, EventArgs e)
    {
        try
        {
            lblmsg.Visible = false;
            if (txtexamstartdate.Text.Trim() == "" || txtExamFinishDate.Text.Trim() == "")
            {
                FpSpread2.Visible = false;
                lblmsg.Visible = true;
                lblmsg.Text = "Please Enter the Start Date and Finish Date";
                return;
            }
            loadholidayspread();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Saves the FpSpread2 marks. Each date maps to "FN", "AN", "FN,AN" or an empty string; the
    /// stored range is deleted, and one row is inserted for each date with at least one holiday
    /// session.
    /// </summary>
    protected void btnset(object sender, EventArgs e)
    {
        try
        {
            FarPoint.Web.Spread.SheetView sheet = FpSpread2.Sheets[0];
            Hashtable holidays = new Hashtable();
            for (int r = 0; r < sheet.RowCount; r++)
                holidays[sheet.Cells[r, 0].Text] = string.Join(",", new string[] { "FN", "AN" }.Where((s, i) => sheet.Cells[r, 2 + i].Text == "Holiday").ToArray());
            // Deletion uses the date boxes while the inserts use the grid rows, so the grid should
            // be reloaded with btnokclick after the dates change.
            deleteholidays();
            foreach (DictionaryEntry day in holidays)
            {
                if (day.Value.ToString() != "")
                {
                    Hashtable hat = new Hashtable();
                    hat.Add("@date", DateTime.ParseExact(day.Key.ToString(), "dd-MM-yyyy", null));
                    hat.Add("@desc", day.Value);
                    // Status 0 marks a whole-day holiday and 1 a single session. holidaysessions
                    // reads these back as "FN,AN" or as the stored description.
                    hat.Add("@status", day.Value.ToString() == "FN,AN" ? 0 : 1);
                    da.select_method("insert into exam_time_holiday (exam_date,holiday_desc,holiday_status) values (@date,@desc,@status)", hat, "text");
                }
            }
            loadholidayspread();
            lblmsg.Visible = true;
            lblmsg.Text = "Saved Successfully";
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Deletes every holiday in the range and reloads the grid, which then shows "Exam" in every FN
    /// and AN cell.
    /// </summary>
    protected void btnreset(object sender, EventArgs e)
    {
        try
        {
            deleteholidays();
            loadholidayspread();
            lblmsg.Visible = true;
            lblmsg.Text = "Reset Successfully";
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Stores 1 when the caption reads "Lock" and 0 otherwise. It updates the department's row, or
    /// inserts one when none exists, then rereads the value so the caption flips, for example from
    /// "Lock" to "Unlock".
    /// </summary>
    protected void btnCheckTimeTableLockUnlock_Click(object sender, EventArgs e)
    {
        try
        {
            string dept = deptcode();
            Hashtable hat = new Hashtable();
            hat.Add("@dept", dept);
            hat.Add("@lock", btnCheckTimeTableLockUnlock.Text == "Lock" ? 1 : 0);
            da.select_method("update special_hr_dept set Uni_Lock=@lock where dept_code=@dept; insert into special_hr_dept (dept_code,Uni_Lock) select @dept,@lock where not exists (select 1 from special_hr_dept where dept_code=@dept)", hat, "text");
            // With no degree selected, dept is empty, and checkunilock then sets "Lock" without
            // reading the table.
            checkunilock(dept);
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Adds the two subject type choices once, opens the subject panel and loads the subject grid
    /// for the selected type and parity.
    /// </summary>
    protected void btnsubjectclick(object sender, EventArgs e)
    {
        try
        {
            if (ddltp.Items.Count == 0)
            {
                ddltp.Items.Add("Theory");
                ddltp.Items.Add("Practical");
            }
            panel6.Visible = true;
            pnlvisible.Visible = false;
            panel4.Visible = false;
            BatchSetPanel.Visible = false;
            loadsubjectspread();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Closes the subject panel and shows the generation controls and timetable grid again.
    /// </summary>
    protected void btn_click(object sender, EventArgs e)
    {
        panel6.Visible = false;
        pnlvisible.Visible = true;
        generatediv.Visible = true;
        divFpSpread.Visible = true;
        Panel1.Visible = true;
    }

    /// <summary>
    /// Writes each FpSpread1 row's Priority (column 8) and Session (column 9) back to its subject,
    /// identified by the subject_no tag in column 6. Blank cells store NULL.
    /// </summary>
    protected void btnsaveclick(object sender, EventArgs e)
    {
        try
        {
            FarPoint.Web.Spread.SheetView sheet = FpSpread1.Sheets[0];
            for (int r = 0; r < sheet.RowCount; r++)
            {
                Hashtable hat = new Hashtable();
                // A non-numeric priority throws here. Rows already written stay written, because
                // each row is saved by its own statement.
                hat.Add("@priority", sheet.Cells[r, 8].Text.Trim() == "" ? (object)DBNull.Value : Convert.ToInt32(sheet.Cells[r, 8].Text));
                hat.Add("@session", sheet.Cells[r, 9].Text == "" ? (object)DBNull.Value : sheet.Cells[r, 9].Text);
                hat.Add("@subject", Convert.ToInt32(sheet.Cells[r, 6].Tag));
                da.select_method("update subject set priority=@priority,session=@session where subject_no=@subject", hat, "text");
            }
            lblerror.Visible = true;
            lblerror.Text = "Saved Successfully";
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Clears the active row's priority and session in the grid only. btnsaveclick must run to
    /// store the change.
    /// </summary>
    protected void btnremove(object sender, EventArgs e)
    {
        panel3.Visible = true;
        FarPoint.Web.Spread.SheetView sheet = FpSpread1.Sheets[0];
        if (sheet.ActiveRow >= 0 && sheet.ActiveRow < sheet.RowCount)
        {
            sheet.Cells[sheet.ActiveRow, 8].Text = "";
            sheet.Cells[sheet.ActiveRow, 9].Text = "";
            txtvl.Text = "";
        }
    }

    /// <summary>
    /// Puts the ddlsess choice into the active row's Session cell and echoes the subject code with
    /// it, for example "code - FN".
    /// </summary>
    protected void btnkclick(object sender, EventArgs e)
    {
        panel3.Visible = true;
        FarPoint.Web.Spread.SheetView sheet = FpSpread1.Sheets[0];
        if (sheet.ActiveRow >= 0 && sheet.ActiveRow < sheet.RowCount)
        {
            sheet.Cells[sheet.ActiveRow, 9].Text = ddlsess.SelectedItem.Text;
            txtvl.Text = sheet.Cells[sheet.ActiveRow, 6].Text + " - " + ddlsess.SelectedItem.Text;
        }
    }

    /// <summary>
    /// Opens the batch-year settings panel, hides the others, clears the previous message and loads
    /// the years for the chosen level.
    /// </summary>
    protected void btnbatchset_Click(object sender, EventArgs e)
    {
        try
        {
            BatchSetPanel.Visible = true;
            pnlvisible.Visible = false;
            panel4.Visible = false;
            panel6.Visible = false;
            lblbatcherror.Text = "";
            loadbatchspread();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    protected void btnbatchsetclose_click(object sender, EventArgs e)
    {
        BatchSetPanel.Visible = false;
        pnlvisible.Visible = true;
    }

    /// <summary>
    /// Saves the included years as a comma list; for example, rows 11 Include, 12 Exclude and 13
    /// Include give "11,13". At least one year is required. The old setting row is deleted and the
    /// new one inserted in one batch, then the batch-year list is rebuilt so excluded years drop
    /// out.
    /// </summary>
    protected void btnbatchsetsave_click(object sender, EventArgs e)
    {
        try
        {
            FarPoint.Web.Spread.SheetView sheet = FpBatchSetting.Sheets[0];
            string included = string.Join(",", Enumerable.Range(0, sheet.RowCount).Where(r => sheet.Cells[r, 1].Text == "Include").Select(r => sheet.Cells[r, 0].Text).ToArray());
            if (included == "")
            {
                lblbatcherror.Text = "Please Include Atleast One Batch Year";
                return;
            }
            Hashtable hat = batchsettinghat(ddlbatchedu.SelectedValue);
            hat.Add("@years", included);
            da.select_method("delete from New_InsPack_SrignetWH where LinkName=@link and user_code=@user and college_code=@college; insert into New_InsPack_SrignetWH (user_code,college_code,LinkName,LinkValue) values (@user,@college,@link,@years)", hat, "text");
            lblbatcherror.Text = "Saved Successfully";
            loadcoeyearandsem();
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Stores each Fpspread1 row as one exam_timetable entry keyed by date, degree, batch and
    /// semester, replacing any earlier entry and its subjects. It then inserts one
    /// exam_time_subject row for each tagged FN or AN cell.
    /// </summary>
    protected void btnSave1_Click(object sender, EventArgs e)
    {
        try
        {
            FarPoint.Web.Spread.SheetView sheet = Fpspread1.Sheets[0];
            for (int r = 0; r < sheet.RowCount; r++)
            {
                Hashtable hat = new Hashtable();
                // Reads back the dd-MM-yyyy date, the Degree_Code tag, and the batch and semester
                // texts that addexamday wrote.
                hat.Add("@date", DateTime.ParseExact(sheet.Cells[r, 1].Text, "dd-MM-yyyy", null));
                hat.Add("@degree", Convert.ToString(sheet.Cells[r, 3].Tag));
                hat.Add("@batch", Convert.ToInt32(sheet.Cells[r, 4].Text));
                hat.Add("@sem", Convert.ToInt32(sheet.Cells[r, 5].Text));
                // Deletes the subject rows before their timetable row, then inserts the new
                // timetable row with end_semester 1. The exam_code it returns is read from the
                // first cell of the result.
                ds = da.select_method("delete from exam_time_subject where exam_code in (select exam_code from exam_timetable where exam_date=@date and degree_code=@degree and batch_year=@batch and current_semester=@sem); delete from exam_timetable where exam_date=@date and degree_code=@degree and batch_year=@batch and current_semester=@sem; insert into exam_timetable (exam_date,degree_code,batch_year,current_semester,end_semester) values (@date,@degree,@batch,@sem,1) returning exam_code", hat, "text");
                for (int s = 0; s < 2; s++)
                {
                    // Holiday and empty cells have no tag and are skipped. s = 0 is stored as FN
                    // and s = 1 as AN.
                    if (Convert.ToString(sheet.Cells[r, 6 + s].Tag) != "")
                    {
                        hat.Clear();
                        hat.Add("@exam", ds.Tables[0].Rows[0][0]);
                        hat.Add("@subject", Convert.ToInt32(sheet.Cells[r, 6 + s].Tag));
                        hat.Add("@session", s == 0 ? "FN" : "AN");
                        da.select_method("insert into exam_time_subject (exam_code,subject_no,session) values (@exam,@subject,@session)", hat, "text");
                    }
                }
            }
            lblerror.Visible = true;
            lblerror.Text = "Saved Successfully";
        }
        catch (Exception ex)
        {
            errmsg.Visible = true;
            errmsg.Text = ex.ToString();
        }
    }

    /// <summary>
    /// Doubles every single quote so the value can sit inside a quoted SQL literal; for example,
    /// a'b becomes a''b. Null becomes an empty string.
    /// </summary>
    private static string EscapeSqlValue(string value)
    {
        return value == null ? string.Empty : value.Replace("'", "''");
    }

    #endregion
}
