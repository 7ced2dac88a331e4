/*
 * Lets a logged-in staff member upload text files. Each file is saved under the MacFile folder
 * with a .txt extension, and the saved path goes to the inventory module's MAC5 reader, which
 * fills a list of parsed rows and a result message. Page_Load opens the database connection and
 * builds that module from the StaffID and LangID request values; without StaffID it redirects to
 * logout. Page_Unload closes the connection. Parsed rows are kept in session under
 * importMac5FromTextFileDataList, and upload failures are written to the error log.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using MySql.Data.MySqlClient;
using POSMySQL;
using POSMySQL.POSControl;
using LoggingErrorMessage;
using POSInventoryPOROModule;

public class Inventory_ImportExportMac : System.Web.UI.Page
{
    protected Literal Require_var;
    protected Label lblModImportExportMac;
    protected Label lblModImportExportMacDescript;
    protected FileUpload FileUpload1;
    protected Button btnUpload;
    protected HtmlForm form1;

    private CDBUtil dbUtil = new CDBUtil();
    private MySqlConnection conn = new MySqlConnection();
    private string refResultText = "";
    private string dbShopId = "0";
    private POSInventoryPOROModule.POSInventoryPOROModule posInv;
    private int staffId;
    private int langId;
    private int defaultInv;

    /// <summary>
    /// On a postback this runs before the click handler, so posInv is ready when btnUpload_Click
    /// uses it.
    /// </summary>
    protected void Page_Load(object sender, EventArgs e)
    {
        conn = dbUtil.EstablishConnection();
        if (Request.Params.Get("StaffID") != null)
        {
            try
            {
                // If DBShopID is missing or not numeric, the exception is swallowed and defaultInv
                // stays 0.
                dbShopId = System.Configuration.ConfigurationSettings.AppSettings["DBShopID"];
                defaultInv = int.Parse(dbShopId);
            }
            catch (Exception) { }

            // Gives client script the staff and language ids as an object literal.
            Require_var.Text = "<script type=\"text/javascript\"> require_var = {\"staffId\":" + Request.Params.Get("StaffID") + ", \"langId\":" + Request.Params.Get("LangID") + "}</script>";
            // Convert.ToInt16 throws for non-numeric values or values outside -32768 to 32767.
            staffId = Convert.ToInt16(Request.Params.Get("StaffID"));
            langId = Convert.ToInt16(Request.Params.Get("LangID"));
            
            posInv = new POSInventoryPOROModule.POSInventoryPOROModule(dbUtil, conn, staffId, defaultInv, langId);
        }
        else
        {
            Response.Redirect("../Logout.aspx");
        }
    }

    protected void Page_Unload(object sender, EventArgs e)
    {
        conn.Close();
    }

    protected void btnUpload_Click(object sender, EventArgs e)
    {
        // Runs outside the try, so an error here, such as a missing MacFile folder, is not logged
        // by this handler.
        DeleteOldUploadMacFile();
        try
        {
            HttpFileCollection hfc = Request.Files;
            List<ImportMAC5FromTextFile_Data> dataList = new List<ImportMAC5FromTextFile_Data>();
            // The session list is reset to empty first, so an upload that yields no rows leaves no
            // rows from an earlier upload.
            Session["importMac5FromTextFileDataList"] = new List<ImportMAC5FromTextFile_Data>();

            for (int i = 0; i < hfc.Count; i++)
            {
                HttpPostedFile hpf = hfc[i];
                if (hpf.ContentLength > 0)
                {
                    hpf.SaveAs(Server.MapPath("MacFile") + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(hpf.FileName) + ".txt");

                    string fullPath = Server.MapPath("MacFile") + Path.DirectorySeparatorChar + Path.GetFileNameWithoutExtension(hpf.FileName) + ".txt";
                    // The same dataList is passed for every file in the loop, and refResultText
                    // carries the reader's message.
                    posInv.ImportExportDataFromMAC5_ReadDataFromMAC5TextFile(fullPath,
                                                                             ref dataList,
                                                                             ref refResultText);
                    if (dataList.Count > 0)
                    {
                        // Overwritten each time a file yields rows.
                        Session["importMac5FromTextFileDataList"] = dataList;
                    }
                    else {
                        // Shown only when the reader returned no rows.
                        this.Page.RegisterClientScriptBlock("alert_upload", "<script type=\"text/javascript\">alert('" +
                                                                             refResultText + "');</script>");
                    }
                }
            }
        }
        catch (Exception excep)
        {
            LoggingErrorMessage.LoggingErrorMessage.WriteErrorLog(Server.MapPath("../LogFiles") + Path.DirectorySeparatorChar,
                                                                      "ImportExportMac",
                                                                      "UploadFile",
                                                                      excep.Message);
        }
    }

    private void DeleteOldUploadMacFile()
    {
        // Deletes only the .txt files in MacFile; other files there are left.
        DirectoryInfo di = new DirectoryInfo(Server.MapPath("MacFile") + Path.DirectorySeparatorChar);

        FileInfo[] tmpFileList = di.GetFiles("*.txt");
        foreach(FileInfo file in tmpFileList)
        {
          file.Delete();
        }
    }
}
