// Stand-in for ExcelDataReader 2.x's Excel namespace (third-party library): hands on to the ExcelDataReader 3.6.0 package.
using System.Data;
using System.IO;
using System.Text;

namespace Excel
{
	public interface IExcelDataReader : System.IDisposable
	{
		/// <summary>Every sheet as one DataTable named after it, a row per sheet row, cells as values (DBNull when empty).</summary>
		DataSet AsDataSet();
	}

	public static class ExcelReaderFactory
	{
		// The package's configuration asks for code page 1252 even for .xlsx; .NET has it only through this provider.
		static ExcelReaderFactory()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		public static IExcelDataReader CreateOpenXmlReader(Stream fileStream)
		{
			return new OpenXmlReader(global::ExcelDataReader.ExcelReaderFactory.CreateOpenXmlReader(fileStream));
		}
	}

	class OpenXmlReader : IExcelDataReader
	{
		readonly global::ExcelDataReader.IExcelDataReader reader;

		internal OpenXmlReader(global::ExcelDataReader.IExcelDataReader reader)
		{
			this.reader = reader;
		}

		public DataSet AsDataSet()
		{
			DataSet result = new DataSet();
			do
			{
				DataTable table = result.Tables.Add(reader.Name);
				for (int i = 0; i < reader.FieldCount; i++)
					table.Columns.Add();
				while (reader.Read())
				{
					DataRow row = table.NewRow();
					for (int i = 0; i < reader.FieldCount; i++)
						row[i] = reader.GetValue(i);
					table.Rows.Add(row);
				}
			}
			while (reader.NextResult());
			return result;
		}

		/// <summary>Closes the reader and the file under it.</summary>
		public void Dispose()
		{
			reader.Dispose();
		}
	}
}
