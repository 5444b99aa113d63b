<%-- Stand-in for the ERP's sign-in, which this page does not hold: every new session is signed in
     as the college and user that Web.config's appSettings name. --%>
<%@ Application Language="C#" %>
<script runat="server">
    void Session_Start(object sender, EventArgs e)
    {
        Session["collegecode"] = System.Configuration.ConfigurationManager.AppSettings["collegecode"];
        Session["usercode"] = System.Configuration.ConfigurationManager.AppSettings["usercode"];
    }
</script>
