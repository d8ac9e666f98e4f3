/*
 * Loads room layouts from a spreadsheet, one sheet per room, into a RoomIndex summary and a
 * RoomInfo array. Each sheet is read cell by cell into a flat GridType table. Cells starting with
 * In or Out set the room's entrance or exit type, window cells record their position, and any
 * other text is parsed as a GridType name. A room with no Out cell is flagged as final. ReadExcel
 * must run before roomIndex and roomInfoTable hold data.
 */
using UnityEngine;
using Excel;
using System.IO;
using System.Data;

public class RoomInfoExcelReader
{
    public RoomIndex roomIndex;
    public RoomInfo[] roomInfoTable;

    public void ReadExcel()
    {
        // Reads RoomInfo.xlsx from the Excel folder under Application.dataPath; the stream and the
        // reader are both disposed when the block ends.
        using (FileStream stream = File.Open(Application.dataPath + "/Excel/RoomInfo.xlsx", FileMode.Open, FileAccess.Read))
        using (IExcelDataReader excelReader = ExcelReaderFactory.CreateOpenXmlReader(stream))
        {
            DataSet result = excelReader.AsDataSet();
            GetExcelData(result, out roomIndex, out roomInfoTable);
        }
    }

    private void GetExcelData(DataSet result, out RoomIndex index, out RoomInfo[] infoTable)
    {
        // The sheet's position becomes the room id and its sheet name the room name.
        int roomCount = result.Tables.Count;
        infoTable = new RoomInfo[roomCount];
        index = new RoomIndex();
        index.roomCount = roomCount;
        index.entranceTypeTable = new EntranceType[roomCount];
        index.exitTypeTable = new ExitType[roomCount];
        index.finalRoomFlag = new bool[roomCount];
        index.roomNames = new string[roomCount];
        for (int i = 0; i < roomCount; ++i)
        {
            // Each sheet is read as a fixed 5-row by 4-column block.
            int columnCount = 4;
            int rowCount = 5;
            // Stays true unless an Out cell is found, which marks the room as final in the index.
            bool finalRoom = true;
            infoTable[i] = new RoomInfo();
            infoTable[i].id = i;
            infoTable[i].roomName = result.Tables[i].TableName;
            infoTable[i].size = new GridIndex(rowCount, columnCount);
            index.roomNames[i] = result.Tables[i].TableName;
            // Cell (row j, column k) is stored at j * 4 + k, so row 2, column 1 lands at 9, the
            // same row-major layout RoomGridManager reads back.
            GridType[] gridTable = new GridType[columnCount * rowCount];
            index.exitTypeTable[i] = ExitType.None;
            infoTable[i].exitType = ExitType.None;
            // (-1, -1) means the room has no such window.
            infoTable[i].firefighterWindowGrid = new GridIndex(-1, -1);
            infoTable[i].animalWindowGrid = new GridIndex(-1, -1);
            EntranceType entranceType = EntranceType.None;
            ExitType exitType = ExitType.None;
            for (int j = 0; j < rowCount; ++j)
            {
                for (int k = 0; k < columnCount; ++k)
                {
                    string info = result.Tables[i].Rows[j][k].ToString();
                    // string.Replace removes every occurrence of In, not only the prefix, before
                    // the rest is parsed as an EntranceType; with several In cells the last one
                    // read wins.
                    if (info.StartsWith("In"))
                    {
                        info = info.Replace("In", string.Empty);
                        entranceType = (EntranceType)System.Enum.Parse(typeof(EntranceType), info);
                        infoTable[i].entranceType = entranceType;
                        gridTable[j * columnCount + k] = GridType.Entrance;
                        index.entranceTypeTable[i] = entranceType;
                    }
                    else if (info.StartsWith("Out"))
                    {
                        info = info.Replace("Out", string.Empty);
                        exitType = (ExitType)System.Enum.Parse(typeof(ExitType), info);
                        infoTable[i].exitType = exitType;
                        gridTable[j * columnCount + k] = GridType.Exit;
                        index.exitTypeTable[i] = exitType;
                        finalRoom = false;
                    }
                    else if(info == "FFWindow")
                    {
                        infoTable[i].firefighterWindowGrid = new GridIndex(j,k);
                        // Window cells keep their position and are stored as Empty, which path
                        // finding skips until TryChangeWindowGrid makes them Path.
                        gridTable[j * columnCount + k] = GridType.Empty;
                    }
                    else if (info == "AnimalWindow")
                    {
                        infoTable[i].animalWindowGrid = new GridIndex(j, k);
                        gridTable[j * columnCount + k] = GridType.Empty;
                    }
                    else
                    {
                        // Text matching no GridType name makes Enum.Parse throw, which ends the
                        // whole read.
                        gridTable[j * columnCount + k] = (GridType)System.Enum.Parse(typeof(GridType), info);
                    }
                }
            }

            index.finalRoomFlag[i] = finalRoom;
            infoTable[i].gridTypeTable = gridTable;
        }
    }
}
