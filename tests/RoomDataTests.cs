/*
 * Writes a minimal .xlsx by hand, has RoomInfoExcelReader read it, runs RoomImport to write room
 * XML under Resources/RoomInfoData, and reads that back with RoomInfoReader. The constructor moves
 * any existing data folder aside, and Dispose deletes the workbook and new data and then restores
 * the folder, so each test sees only its own sheets. Sheets keep the order given, which becomes
 * the room ids and the index order.
 */
using System;
using System.IO;
using System.IO.Compression;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Job 17: the room spreadsheet read by RoomInfoExcelReader and written as room XML by RoomImport, the editor import the host's `import` runs.</summary>
public class RoomDataTests : IDisposable
{
    static readonly string Workbook = Path.Combine(Application.dataPath, "Excel", "RoomInfo.xlsx");
    static readonly string Data = Path.Combine(Application.dataPath, "Resources", "RoomInfoData");

    // Sheets of 5 rows ("/") of 4 cells.
    static readonly (string, string) Kitchen = ("Kitchen", "InDoorLeft Path Block Maybe / Path Obstacle Path FFWindow / Path Path Animal Path / Block Path Path AnimalWindow / Maybe Path OutStairRight Block");
    static readonly (string, string) Hall = ("Hall", "Block InStairLeft Path Block / Path Path Obstacle Path / FFWindow Maybe Path Path / Path Block Path Path / Path Path Path OutDoorUpObst");
    /// <summary>
    /// Attic has no FFWindow cell, which is why its firefighter window reads (-1, -1).
    /// </summary>
    static readonly (string, string) Attic = ("Attic", "Path Path InLadderRight Path / Block Path Path Path / Path Animal Maybe Path / AnimalWindow Path Path Block / Path Obstacle Path Path");

    // The shipped room XML is put aside while a test imports, and put back after it.
    public RoomDataTests()
    {
        if (Directory.Exists(Data))
            Directory.Move(Data, Data + ".kept");
    }

    /// <summary>
    /// File.Delete does not throw when the workbook is missing, so this cleanup also runs after a
    /// failed write.
    /// </summary>
    public void Dispose()
    {
        File.Delete(Workbook);
        if (Directory.Exists(Data))
            Directory.Delete(Data, true);
        if (Directory.Exists(Data + ".kept"))
            Directory.Move(Data + ".kept", Data);
    }

    /// <summary>Writes Assets/Excel/RoomInfo.xlsx: the fewest parts an .xlsx reader needs, cells as inline strings.</summary>
    static void WriteWorkbook(params (string name, string cells)[] sheets)
    {
        const string Main = "xmlns=\"http://schemas.openxmlformats.org/spreadsheetml/2006/main\"";
        const string Rel = "http://schemas.openxmlformats.org/officeDocument/2006/relationships";
        Directory.CreateDirectory(Path.GetDirectoryName(Workbook));
        File.Delete(Workbook);
        using (ZipArchive zip = ZipFile.Open(Workbook, ZipArchiveMode.Create))
        {
            Action<string, string> part = (name, xml) =>
            {
                using (var w = new StreamWriter(zip.CreateEntry(name).Open()))
                    w.Write(xml);
            };
            string book = "", rels = "";
            // Sheet i gets sheetId i and relationship rId{i}, which points to
            // worksheets/sheet{i}.xml.
            for (int i = 1; i <= sheets.Length; i++)
            {
                book += $"<sheet name=\"{sheets[i - 1].name}\" sheetId=\"{i}\" r:id=\"rId{i}\"/>";
                rels += $"<Relationship Id=\"rId{i}\" Type=\"{Rel}/worksheet\" Target=\"worksheets/sheet{i}.xml\"/>";
                // Splits rows on "/" and cells on spaces, with empty entries removed so the " / "
                // spacing adds no blank cells. Each cell becomes an inline-string cell with no
                // cell reference.
                string rows = string.Concat(sheets[i - 1].cells.Split('/').Select(r => "<row>" + string.Concat(r.Split(' ', StringSplitOptions.RemoveEmptyEntries)
                    .Select(c => $"<c t=\"inlineStr\"><is><t>{c}</t></is></c>")) + "</row>"));
                part($"xl/worksheets/sheet{i}.xml", $"<worksheet {Main}><sheetData>{rows}</sheetData></worksheet>");
            }
            // Declares the relationships namespace as r so that the r:id attributes on the sheets
            // resolve.
            part("xl/workbook.xml", $"<workbook {Main} xmlns:r=\"{Rel}\"><sheets>{book}</sheets></workbook>");
            part("xl/_rels/workbook.xml.rels", $"<Relationships xmlns=\"http://schemas.openxmlformats.org/package/2006/relationships\">{rels}</Relationships>");
        }
    }

    static RoomInfoExcelReader Read(params (string, string)[] sheets)
    {
        WriteWorkbook(sheets);
        var excel = new RoomInfoExcelReader();
        excel.ReadExcel();
        return excel;
    }

    static string Describe(RoomInfo r)
    {
        // Flattens a room into one comma-separated string, with the grid table joined by spaces,
        // so two rooms compare in a single assertion.
        return string.Join(",", r.id, r.roomName, r.size.m, r.size.n, r.entranceType, r.exitType, r.firefighterWindowGrid.m, r.firefighterWindowGrid.n,
            r.animalWindowGrid.m, r.animalWindowGrid.n, string.Join(" ", r.gridTypeTable));
    }

    [Fact]
    public void ImportWritesTheIndexAndEveryRoomAsXmlThatReadsBackTheSame()
    {
        RoomInfoExcelReader excel = Read(Kitchen, Hall, Attic);
        RoomImport.Run();
        var reader = new RoomInfoReader();
        RoomIndex index = reader.ReadRoomIndex();
        // Four files are expected: the index plus one per room.
        Assert.Equal(4, Directory.GetFiles(Data).Length);
        Assert.Equal(new[] { "Kitchen", "Hall", "Attic" }, index.roomNames);
        Assert.Equal(excel.roomIndex.entranceTypeTable, index.entranceTypeTable);
        Assert.Equal(excel.roomIndex.exitTypeTable, index.exitTypeTable);
        // Only the last sheet is flagged as the final room.
        Assert.Equal(new[] { false, false, true }, index.finalRoomFlag);
        for (int i = 0; i < 3; i++)
            Assert.Equal(Describe(excel.roomInfoTable[i]), Describe(reader.ReadRoom(i)));
    }

    [Fact]
    public void InAndOutCellsGiveEntranceAndExitAndWindowCellsGiveTheWindows()
    {
        RoomInfoExcelReader excel = Read(Kitchen, Attic);
        RoomInfo kitchen = excel.roomInfoTable[0];
        Assert.Equal(EntranceType.DoorLeft, excel.roomIndex.entranceTypeTable[0]);
        Assert.Equal(ExitType.StairRight, excel.roomIndex.exitTypeTable[0]);
        // Kitchen's 5 rows of 4 cells give size 5,4. InDoorLeft becomes Entrance with DoorLeft,
        // and OutStairRight becomes Exit with StairRight. FFWindow at row 1, column 3 gives (1,3)
        // and AnimalWindow at row 3, column 3 gives (3,3), and both of these cells turn Empty.
        Assert.Equal("0,Kitchen,5,4,DoorLeft,StairRight,1,3,3,3,Entrance Path Block Maybe Path Obstacle Path Empty Path Path Animal Path Block Path Path Empty Maybe Path Exit Block",
            Describe(kitchen));
        RoomInfo attic = excel.roomInfoTable[1];
        // Attic's AnimalWindow sits at row 3, column 0.
        Assert.Equal((-1, -1, 3, 0), (attic.firefighterWindowGrid.m, attic.firefighterWindowGrid.n, attic.animalWindowGrid.m, attic.animalWindowGrid.n));
    }

    [Fact]
    public void AnUnknownCellTextFailsTheImportAndWritesNothing()
    {
        // The single "Block Path Path" run in Hall becomes "Block Sofa Path", so one cell holds an
        // unknown name.
        WriteWorkbook(Kitchen, (Hall.Item1, Hall.Item2.Replace("Block Path Path", "Block Sofa Path")), Attic);
        TestGame.Log.Clear();
        RoomImport.Run();
        // The enum parse error is logged and no room files are left behind.
        Assert.Contains("import failed: Requested value 'Sofa' was not found.", TestGame.Log);
        Assert.False(Directory.Exists(Data) && Directory.EnumerateFiles(Data).Any());
    }
}
