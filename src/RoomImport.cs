using UnityEngine;
using System.IO;

/// <summary>
/// The editor's room import: the room spreadsheet Assets/Excel/RoomInfo.xlsx written as the room XML of
/// Assets/Resources/RoomInfoData. Every sheet is read before anything is written.
/// </summary>
public static class RoomImport
{
    public static void Run()
    {
        RoomInfoExcelReader excel = new RoomInfoExcelReader();
        try
        {
            excel.ReadExcel();
        }
        catch (System.Exception e) when (e is System.ArgumentException || e is IOException || e is System.IndexOutOfRangeException)
        {
            Debug.Log("import failed: " + e.Message);
            return;
        }
        Directory.CreateDirectory(Application.dataPath + "/Resources/RoomInfoData");
        RoomInfoReader writer = new RoomInfoReader();
        writer.WriteRoomIndex(excel.roomIndex);
        foreach (RoomInfo room in excel.roomInfoTable)
            writer.WriteRoom(room);
        Debug.Log("imported " + excel.roomIndex.roomCount + " rooms");
    }
}
