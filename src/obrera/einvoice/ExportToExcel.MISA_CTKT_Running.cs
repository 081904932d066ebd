/*
 * Turns one e-invoice XML string into spreadsheet rows on m_Sheet, starting at m_LastRow, with one
 * row per tax-rate group that has a nonzero pre-tax amount. Invoice-level fields such as the issue
 * date, number, currency, exchange rate, template and series are repeated on every row, while the
 * amounts and the rate come from the group itself. Excel_OutInvoice decides whether the
 * counterparty columns are filled from the buyer (NMua) or the seller (NBan), and which fixed text
 * goes into column 25. m_LastRow is advanced after each row, so calls made one after another
 * append below earlier rows; m_Sheet and m_LastRow must be set before the first call.
 */
using Microsoft.Office.Interop.Excel;
using Microsoft.Win32;
using Serilog;
using System;
using System.Data;
using System.Xml;
using DataColumn = System.Data.DataColumn;

namespace obrera.einvoice
{
  public partial class ExportToExcel
  {
    /// <summary>
    /// datainvoice must be a well-formed XML document whose invoice data sits under a DLHDon
    /// element; the row layout is fixed by column number, so moving a column means changing it in
    /// both the sales and the purchase branch.
    /// </summary>
    private void MISA_CTKT_Running(string datainvoice)
    {
      // Any exception is passed on to the caller, which ends the export.
      try
      {
        XmlDocument xmlDocument = new XmlDocument();
        // LoadXml throws on malformed text, which reaches the caller before any cell is written.
        xmlDocument.LoadXml(datainvoice);

        // The invoice-level total TgTTTBSo gates the whole invoice: an empty value or one that
        // parses to zero, such as "0.00", produces no row. decimal.Parse follows the current
        // culture, so a value it cannot read raises FormatException.
        if (string.IsNullOrEmpty(xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) || decimal.Parse(xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//TToan//TgTTTBSo").InnerText) == decimal.Zero)
        {
          // Leaving here writes nothing and leaves m_LastRow where it was, so the next invoice
          // reuses the same row.
          return;
        }

        // Rate groups are visited in document order, and each kept group becomes one row. An
        // invoice with a 10% group and an 8% group therefore gives two rows that share the same
        // date, number and counterparty.
        foreach (XmlNode xnLtSuat in xmlDocument.SelectNodes(".//DLHDon//NDHDon//TToan//THTTLTSuat//LTSuat"))
        {
          // A rate group with a missing, empty or zero pre-tax amount gets no row, even if it
          // carries tax.
          if (xnLtSuat.SelectSingleNode("ThTien") == null || string.IsNullOrEmpty(xnLtSuat.SelectSingleNode("ThTien").InnerText) || decimal.Parse(xnLtSuat.SelectSingleNode("ThTien").InnerText) == decimal.Zero)
          {
            // Skipping here does not advance m_LastRow, so skipped groups leave no blank rows
            // between written ones.
            continue;
          }

          // The check just above has already ensured that ThTien exists and is nonzero.
          decimal ThTien = xnLtSuat.SelectSingleNode("ThTien") != null ? decimal.Parse(xnLtSuat.SelectSingleNode("ThTien").InnerText) : 0M;
          // A missing or empty TThue counts as 0, so the gross amount in column 13 is then just
          // the pre-tax amount. Column 26, however, copies the raw TThue text and is left blank
          // when the node is absent.
          decimal TThue = xnLtSuat.SelectSingleNode("TThue") != null && !string.IsNullOrEmpty(xnLtSuat.SelectSingleNode("TThue").InnerText) ? decimal.Parse(xnLtSuat.SelectSingleNode("TThue").InnerText) : 0M;
          // Tgia falls back to 1 when TGia is missing or empty, which makes column 12 equal column
          // 13. Example: ThTien 1000000, TThue 100000 and TGia 25000 give 1100000 in column 13 and
          // 1100000 / 25000 = 44 in column 12, rounded to 2 places with midpoints away from zero.
          // Dates are written as MM/dd/yyyy, and the invoice number is zero-padded to 8
          // characters, so "123" becomes "00000123". The counterparty code prefers MKHang and
          // falls back to MST, then to empty. On the sales side that code goes into columns 14 and
          // 34. On the purchase side it goes into columns 15 and 34, and column 14 is left empty.
          decimal Tgia = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(xmlDocument.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? decimal.Parse(xmlDocument.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) : 1M;

          // ngày
          m_Sheet.Cells[m_LastRow, 2] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(xmlDocument.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
          // ngày
          m_Sheet.Cells[m_LastRow, 3] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(xmlDocument.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
          // số
          m_Sheet.Cells[m_LastRow, 4] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? xmlDocument.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";

          // Loại tiền
          m_Sheet.Cells[m_LastRow, 7] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//DVTTe") != null ? xmlDocument.SelectSingleNode(".//DLHDon//TTChung//DVTTe").InnerText : "VND";
          // Tỷ giá
          m_Sheet.Cells[m_LastRow, 8] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//TGia") != null && !string.IsNullOrEmpty(xmlDocument.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText) ? xmlDocument.SelectSingleNode(".//DLHDon//TTChung//TGia").InnerText : "1";
          // Thành tiền ngoại tệ
          m_Sheet.Cells[m_LastRow, 12] = Math.Round((ThTien + TThue) / Tgia, 2, MidpointRounding.AwayFromZero).ToString();
          // Thành tiền
          m_Sheet.Cells[m_LastRow, 13] = (ThTien + TThue).ToString();
          // TIỀN THUẾ
          m_Sheet.Cells[m_LastRow, 26] = xnLtSuat.SelectSingleNode("TThue") != null ? xnLtSuat.SelectSingleNode("TThue").InnerText : "";
          // Thuế suất (GTGT)
          m_Sheet.Cells[m_LastRow, 27] = xnLtSuat.SelectSingleNode("TSuat") != null ? MISA_TSuat(xnLtSuat.SelectSingleNode("TSuat").InnerText) : "";
          // Tiền chưa thuế
          m_Sheet.Cells[m_LastRow, 28] = xnLtSuat.SelectSingleNode("ThTien") != null ? xnLtSuat.SelectSingleNode("ThTien").InnerText : "";
          // BIỂU MẪU
          m_Sheet.Cells[m_LastRow, 29] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon") != null ? xmlDocument.SelectSingleNode(".//DLHDon//TTChung//KHMSHDon").InnerText : "";
          // (Ngày lập hoá đơn)
          m_Sheet.Cells[m_LastRow, 30] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//NLap") != null ? DateTime.Parse(xmlDocument.SelectSingleNode(".//DLHDon//TTChung//NLap").InnerText).ToString("MM/dd/yyyy") : "";
          // KÝ HIỆU			
          m_Sheet.Cells[m_LastRow, 31] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//KHHDon") != null ? xmlDocument.SelectSingleNode(".//DLHDon//TTChung//KHHDon").InnerText : "";
          // Số hoá đơn
          m_Sheet.Cells[m_LastRow, 32] = xmlDocument.SelectSingleNode(".//DLHDon//TTChung//SHDon") != null ? xmlDocument.SelectSingleNode(".//DLHDon//TTChung//SHDon").InnerText.PadLeft(8, '0') : "";

          // HH dch vụ đầu ra
          if (Excel_OutInvoice)
          {
            // diẽn giải
            m_Sheet.Cells[m_LastRow, 5] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? "Bán hàng cho " + xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
            // DIễn giải chi tiết
            m_Sheet.Cells[m_LastRow, 9] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? "Bán hàng cho " + xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
            // MÃ ĐỐI TƯỢNG
            m_Sheet.Cells[m_LastRow, 14] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText : xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "";
            // MÃ NHÂN VIÊN
            m_Sheet.Cells[m_LastRow, 15] = "";
            // SỐ TÀI KHOẢN NGÂN HÀNG
            m_Sheet.Cells[m_LastRow, 16] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//STKNHang") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//STKNHang").InnerText : "";
            // tiên luật
            m_Sheet.Cells[m_LastRow, 24] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? "Bán hàng cho " + xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
            // Tài khoản
            m_Sheet.Cells[m_LastRow, 25] = "33311";
            // Mã đối tượng đầu ra
            m_Sheet.Cells[m_LastRow, 34] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MKHang").InnerText : xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "";
            // Tên đối tượng đầu ra
            m_Sheet.Cells[m_LastRow, 35] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//Ten").InnerText : "";
            // Mã số thuế đầu ra
            m_Sheet.Cells[m_LastRow, 36] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NMua//MST").InnerText : "";
          }
          // HH dch vụ đầu vào
          else
          {
            // diẽn giải
            m_Sheet.Cells[m_LastRow, 5] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null ? "Mua hàng của " + xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
            // DIễn giải chi tiết
            m_Sheet.Cells[m_LastRow, 9] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null ? "Mua hàng của " + xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
            // MÃ ĐỐI TƯỢNG
            m_Sheet.Cells[m_LastRow, 14] = "";
            // MÃ NHÂN VIÊN
            m_Sheet.Cells[m_LastRow, 15] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText : xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : "";
            // SỐ TÀI KHOẢN NGÂN HÀNG
            m_Sheet.Cells[m_LastRow, 16] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//STKNHang") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//STKNHang").InnerText : "";
            // tiên luật (Diễn giải chiu tiets)
            m_Sheet.Cells[m_LastRow, 24] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null ? "Mua hàng của " + xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
            // Tài khoản
            m_Sheet.Cells[m_LastRow, 25] = "1331";
            // Mã đối tượng đầu ra
            m_Sheet.Cells[m_LastRow, 34] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MKHang").InnerText : xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : "";
            // Tên đối tượng đầu ra
            m_Sheet.Cells[m_LastRow, 35] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//Ten").InnerText : "";
            // Mã số thuế đầu ra
            m_Sheet.Cells[m_LastRow, 36] = xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST") != null ? xmlDocument.SelectSingleNode(".//DLHDon//NDHDon//NBan//MST").InnerText : "";
          }

          // Moving to the next row here is what keeps each rate group, and each later invoice,
          // from overwriting the row just filled.
          m_LastRow++;
        }
      }
      catch (Exception)
      {
          // throw; keeps the original stack trace. Cells already written for this invoice stay on
          // the sheet, m_LastRow stays past every row that was completed, and a partly filled row
          // may remain at m_LastRow.
          throw;
      }
    }
  }
}
