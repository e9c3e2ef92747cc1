/*
 * Prints a sheet given its number. PrintSheet reads the master and detail rows through two stored
 * procedures and disposes the connection. Print then lays those rows out with System.Drawing on a
 * PrintDocument. The page handler is a closure over a shared line index, so each PrintPage call
 * continues where the previous one stopped and asks for another page until every line is drawn.
 * Any failure, from an unknown sheet to an invalid printer, becomes a FAILED JSON response, and
 * the full exception is logged.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using Server.Common;
using Server.Model;
using Server.PetaPoco;

namespace Server.BLL
{
    /// <summary>
    /// 单据打印: prints the sheet the request's master names, its lines read from the database, on
    /// the server's printer (CurrentPrinter of the settings).
    /// </summary>
    public class PosPrintBLL : Base
    {
        public string PrintSheet<T>(T request) where T : Request<PosPrintRequest>
        {
            Response<PosPrintResponse> response = new Response<PosPrintResponse>() { Data = new PosPrintResponse() };
            try
            {
                // The first two characters of the trimmed number are taken as the transaction
                // type; a number shorter than two characters throws and ends as a failed response.
                string sheetNo = request.Data.master.sheet_no.Trim();
                string transNo = sheetNo.Substring(0, 2);
                PosPrintSheetMaster master;
                List<PosSheetPrintDetail> lines;
                using (Database db = AppContext.GetConnect())
                {
                    db.EnableAutoSelect = false;
                    // Only the first master row is used; no row means the sheet number is unknown.
                    master = db.Fetch<PosPrintSheetMaster>("exec pr_ipad_pos_sheet_selectmaster @0,@1", transNo, sheetNo).FirstOrDefault();
                    if (master == null)
                    {
                        throw new ApplicationException("单据[" + sheetNo + "]不存在!");
                    }
                    lines = db.Fetch<PosSheetPrintDetail>("exec pr_ipad_pos_sheet_selectdetail @0,@1,@2", transNo, sheetNo, "0");
                }
                // The connection is already disposed here, so printing works only on the rows read
                // above.
                string printer = Print(request.Data, master, lines);
                response.Data.message = "单据[" + sheetNo + "]已发送到打印机[" + printer + "]";
                response.Code = Codes.SUCCESS;
                response.Message = "OK";
            }
            catch (Exception ex)
            {
                response.Code = Codes.FAILED;
                response.Message = ex.Message;
                response.Data.message = "打印失败";
                GLog.WriteLog("PrintSheet:" + ex.ToString());
            }
            return ObjectToJsonString(response);
        }

        private static string Print(PosPrintRequest request, PosPrintSheetMaster master, List<PosSheetPrintDetail> lines)
        {
            using (PrintDocument document = new PrintDocument())
            using (Font font = new Font("SimSun", 10f))
            using (Font title = new Font("SimSun", 14f, FontStyle.Bold))
            {
                // An empty setting keeps the PrintDocument's default printer.
                string printer = AppContext.GetConfigValue("CurrentPrinter", "");
                if (printer != "")
                {
                    // Mono throws inside PrinterName for a printer that isn't installed.
                    if (!PrinterSettings.InstalledPrinters.Cast<string>().Contains(printer))
                    {
                        throw new ApplicationException("打印机[" + printer + "]无效!");
                    }
                    document.PrinterSettings.PrinterName = printer;
                }
                // This also covers the case where no printer is configured and the default is
                // unusable; the message then shows empty brackets.
                if (!document.PrinterSettings.IsValid)
                {
                    throw new ApplicationException("打印机[" + printer + "]无效!");
                }
                document.DocumentName = master.sheet_no;
                // The index of the first detail line not yet printed, shared by every PrintPage
                // call of this document.
                int next = 0;
                document.PrintPage += (sender, e) =>
                {
                    // Drawn in points (k points to the hundredth of an inch of the page bounds): Mono's
                    // print graphics measure in points whatever PageUnit says, so lines break where the page ends.
                    e.Graphics.PageUnit = GraphicsUnit.Point;
                    const float k = 0.72f;
                    // For example, a left margin of 100 hundredths of an inch becomes 72 points,
                    // one inch; a row is the font height plus 4 hundredths of an inch.
                    float x = e.MarginBounds.Left * k, y = e.MarginBounds.Top * k, bottom = e.MarginBounds.Bottom * k, height = font.GetHeight(e.Graphics) + 4 * k;
                    e.Graphics.DrawString(string.IsNullOrEmpty(request.reportname) ? master.sheet_no : request.reportname, title, Brushes.Black, x, y);
                    y += title.GetHeight(e.Graphics) + 8 * k;
                    // The title and these header lines are drawn again at the top of every page.
                    foreach (string head in new[] { "单号: " + master.sheet_no, "门店: " + master.branch_no + " " + master.branch_name,
                        "日期: " + master.oper_date, "制单: " + master.oper_id + " " + master.oper_name, "打印: " + request.printoperator })
                    {
                        e.Graphics.DrawString(head, font, Brushes.Black, x, y);
                        y += height;
                    }
                    // Column starts in hundredths of an inch from the margin, scaled to points:
                    // code at 0, name at 1.10 inch, quantity at 3.00, price at 3.70 and amount at
                    // 4.40.
                    float[] at = { x, x + 110 * k, x + 300 * k, x + 370 * k, x + 440 * k };
                    string[] columns = { "商品编码", "商品名称", "数量", "单价", "金额" };
                    for (int i = 0; i < columns.Length; i++)
                    {
                        e.Graphics.DrawString(columns[i], font, Brushes.Black, at[i], y);
                    }
                    y += height;
                    // Rows are drawn while another full row still fits above the bottom margin;
                    // the loop leaves next on the first line not yet printed.
                    for (; next < lines.Count && y + height < bottom; next++, y += height)
                    {
                        PosSheetPrintDetail line = lines[next];
                        string[] cells = { line.item_no, line.item_name, line.real_qty.ToString("0.##"), line.valid_price.ToString("0.00"), line.sub_amt.ToString("0.00") };
                        for (int i = 0; i < cells.Length; i++)
                        {
                            e.Graphics.DrawString(cells[i], font, Brushes.Black, at[i], y);
                        }
                    }
                    // Setting HasMorePages makes PrintDocument raise PrintPage again, which
                    // resumes at next.
                    e.HasMorePages = next < lines.Count;
                    if (!e.HasMorePages)
                    {
                        // The total is drawn one row below the last line, only on the final page;
                        // a non-empty sheetamt from the request replaces the stored sheet_amt.
                        e.Graphics.DrawString("合计金额: " + (string.IsNullOrEmpty(request.sheetamt) ? master.sheet_amt.ToString("0.00") : request.sheetamt), font, Brushes.Black, x, y + height);
                    }
                };
                // Print raises the page events before it returns, so the fonts and rows used by
                // the closure are still undisposed while drawing.
                document.Print();
                // This reports the printer actually used, including the default when the setting
                // is empty.
                return document.PrinterSettings.PrinterName;
            }
        }
    }
}
