/*
 * Prepares m_Sheet as an import template. It sets number formats on chosen columns, writes 48
 * Vietnamese header labels across row 1, centers that row, and sets m_LastRow to 2. It reads and
 * writes only the partial class's fields m_Sheet and m_LastRow, so m_Sheet must already hold a
 * worksheet before this runs.
 */
using System;
using System.Collections.Generic;
using Excel = Microsoft.Office.Interop.Excel;

namespace obrera.einvoice
{
  public partial class ExportToExcel
	{	
		/// <summary>
		/// Formats are set on whole columns before any value is written. "@" is Excel's text
		/// format, so later entries stay as typed text rather than being turned into numbers or
		/// dates. "dd/MM/yyyy" applies to columns 5, 6 and 12, which sit under the three date
		/// headers. "#,##0.00" gives thousands separators and two decimals. Columns 40 to 48 get no
		/// format here and keep Excel's default.
		/// </summary>
		private void MISA_CTMH_Start()
		{
			// Cursor for the 1-based column of the next header cell. Each post-increment writes to
			// the current column and then moves one to the right.
			int col = 1;

			((Excel.Range)m_Sheet.Columns[3]).NumberFormat  = "@";  
			((Excel.Range)m_Sheet.Columns[5]).NumberFormat  = "dd/MM/yyyy";	
			((Excel.Range)m_Sheet.Columns[6]).NumberFormat  = "dd/MM/yyyy";	
			((Excel.Range)m_Sheet.Columns[7]).NumberFormat  = "@";	
			((Excel.Range)m_Sheet.Columns[9]).NumberFormat  = "@";	
			((Excel.Range)m_Sheet.Columns[10]).NumberFormat = "@";	
			((Excel.Range)m_Sheet.Columns[11]).NumberFormat = "@";		
			((Excel.Range)m_Sheet.Columns[12]).NumberFormat = "dd/MM/yyyy";		
			((Excel.Range)m_Sheet.Columns[13]).NumberFormat = "@";	
			((Excel.Range)m_Sheet.Columns[14]).NumberFormat = "@";	
			((Excel.Range)m_Sheet.Columns[16]).NumberFormat = "@";		
			((Excel.Range)m_Sheet.Columns[18]).NumberFormat = "@";
			((Excel.Range)m_Sheet.Columns[19]).NumberFormat = "#,##0.00";
			((Excel.Range)m_Sheet.Columns[20]).NumberFormat = "@";							 
			((Excel.Range)m_Sheet.Columns[21]).NumberFormat = "@";							
			((Excel.Range)m_Sheet.Columns[24]).NumberFormat = "@";
			((Excel.Range)m_Sheet.Columns[25]).NumberFormat = "@";							 
			((Excel.Range)m_Sheet.Columns[26]).NumberFormat = "@";							
			((Excel.Range)m_Sheet.Columns[27]).NumberFormat = "#,##0.00";
			((Excel.Range)m_Sheet.Columns[28]).NumberFormat = "#,##0.00";							 
			((Excel.Range)m_Sheet.Columns[29]).NumberFormat = "#,##0.00";							
			((Excel.Range)m_Sheet.Columns[30]).NumberFormat = "#,##0.00";
			((Excel.Range)m_Sheet.Columns[31]).NumberFormat = "#,##0.00";							 
			((Excel.Range)m_Sheet.Columns[32]).NumberFormat = "#,##0.00";
			((Excel.Range)m_Sheet.Columns[33]).NumberFormat = "#,##0.00";							 
			((Excel.Range)m_Sheet.Columns[35]).NumberFormat = "#,##0.00";
			((Excel.Range)m_Sheet.Columns[36]).NumberFormat = "#,##0.00";							 
			((Excel.Range)m_Sheet.Columns[37]).NumberFormat = "#,##0.00";							
			((Excel.Range)m_Sheet.Columns[38]).NumberFormat = "@";
			((Excel.Range)m_Sheet.Columns[39]).NumberFormat = "@";			
			// The order of these assignments fixes each label's column. Inserting or removing one
			// shifts every later label but not the formats above, which use fixed column numbers.
			// For example, adding a label before "Tỷ giá" would move it off column 19 and its
			// "#,##0.00" format.
			m_Sheet.Cells[1, col++] = "Hiển thị trên sổ";			
			m_Sheet.Cells[1, col++] = "Hình thức mua hàng";			
			m_Sheet.Cells[1, col++] = "Phương thức thanh toán";				
			m_Sheet.Cells[1, col++] = "Nhận kèm hóa đơn";				
			m_Sheet.Cells[1, col++] = "Ngày hạch toán(*)";
			m_Sheet.Cells[1, col++] = "Ngày chứng từ(*)";		
			m_Sheet.Cells[1, col++] = "Số phiếu nhập(*)";				
			m_Sheet.Cells[1, col++] = "Số chứng từ thanh toán";	
			m_Sheet.Cells[1, col++] = "Mẫu số HĐ";
			m_Sheet.Cells[1, col++] = "Ký hiệu HĐ";
			m_Sheet.Cells[1, col++] = "Số hóa đơn";
			m_Sheet.Cells[1, col++] = "Ngày hóa đơn";
			m_Sheet.Cells[1, col++] = "Mã nhà cung cấp";
			m_Sheet.Cells[1, col++] = "Tên nhà cung cấp";
			m_Sheet.Cells[1, col++] = "Người giao hàng";
			m_Sheet.Cells[1, col++] = "Diễn giải";
			m_Sheet.Cells[1, col++] = "NV mua hàng";
			m_Sheet.Cells[1, col++] = "Loại tiền";
			m_Sheet.Cells[1, col++] = "Tỷ giá";
			m_Sheet.Cells[1, col++] = "Mã hàng(*)"; 
			m_Sheet.Cells[1, col++] = "Tên hàng"; 
			m_Sheet.Cells[1, col++] = "Kho"; 
			m_Sheet.Cells[1, col++] = "Hàng hóa giữ hộ / bán hộ"; 
			m_Sheet.Cells[1, col++] = "TK kho(*)"; 
			m_Sheet.Cells[1, col++] = "TK công nợ/ TK tiền(*)"; 
			m_Sheet.Cells[1, col++] = "ĐVT"; 
			m_Sheet.Cells[1, col++] = "Số lượng"; 
			m_Sheet.Cells[1, col++] = "Đơn giá"; 
			m_Sheet.Cells[1, col++] = "Thành tiền"; 
			m_Sheet.Cells[1, col++] = "Thành tiền quy đổi"; 
			m_Sheet.Cells[1, col++] = "Tỷ lệ CK"; 
			m_Sheet.Cells[1, col++] = "Tiền chiết khấu"; 
			m_Sheet.Cells[1, col++] = "Tiền chiết khấu quy đổi"; 
			m_Sheet.Cells[1, col++] = "Phí hàng về kho / Chi phí mua hàng"; 
			m_Sheet.Cells[1, col++] = "% thuế GTGT"; 
			m_Sheet.Cells[1, col++] = "Tiền thuế GTGT"; 
			m_Sheet.Cells[1, col++] = "Tiền thuế GTGT quy đổi"; 
			m_Sheet.Cells[1, col++] = "TKĐƯ thuế GTGT"; 
			m_Sheet.Cells[1, col++] = "TK thuế GTGT"; 
			m_Sheet.Cells[1, col++] = "Nhóm HHDV mua vào"; 
			m_Sheet.Cells[1, col++] = "Phí trước hải quan"; 
			m_Sheet.Cells[1, col++] = "Giá tính thuế NK"; 
			m_Sheet.Cells[1, col++] = "% thuế NK"; 
			m_Sheet.Cells[1, col++] = "Tiền thuế NK"; 
			m_Sheet.Cells[1, col++] = "TK thuế NK"; 
			m_Sheet.Cells[1, col++] = "% thuế TTĐB"; 
			m_Sheet.Cells[1, col++] = "Tiền thuế TTĐB"; 
			m_Sheet.Cells[1, col++] = "TK thuế TTĐB"; 
			// After 48 writes, col is 49, so col-1 (48) is the last header column. The centered
			// range is A1 through the 48th column of row 1.
			m_Sheet.Range[(Excel.Range)m_Sheet.Cells[1,1],(Excel.Range)m_Sheet.Cells[1,col-1]].VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
			m_Sheet.Range[(Excel.Range)m_Sheet.Cells[1,1],(Excel.Range)m_Sheet.Cells[1,col-1]].HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;//center
			// Row 1 holds the headers, so 2 marks the first row below them.
			m_LastRow = 2;	
		}
	}
}
