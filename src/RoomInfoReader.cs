using UnityEngine;

using System.Xml;
using System.Xml.Serialization;
using System.IO;
using System.Text;

public class RoomInfoReader 
{
    private string filePath;

	public RoomInfoReader()
    {
        // A room id is appended to form the resource path, e.g. id 7 gives
        // RoomInfoData/roominfodata7.
        this.filePath = "RoomInfoData/roominfodata";
    }
    
    public RoomIndex ReadRoomIndex()
    {
        // Throws if the resource is missing, since roomText is then null.
        TextAsset roomText = Resources.Load ("RoomInfoData/roomindex") as TextAsset;
        RoomIndex theRoom = (RoomIndex)DeserializeObject(roomText.text, typeof(RoomIndex));
        return theRoom;
    }

    public void WriteRoomIndex(RoomIndex data)
    {
        string theRoom = SerializeObject(data, typeof(RoomIndex));
        // Writes into the project's Assets folder, so this is only meaningful in the editor.
        CreateXML(theRoom, Application.dataPath + "/Resources/RoomInfoData/roomindex.xml");
    }

    public RoomInfo ReadRoom(int index)
    {
        TextAsset roomText = Resources.Load (this.filePath + index.ToString()) as TextAsset;
        RoomInfo theRoom = (RoomInfo)DeserializeObject(roomText.text, typeof(RoomInfo));
        return theRoom;
    }

    public void WriteRoom(RoomInfo data)
    {
        string theRoom = SerializeObject(data, typeof(RoomInfo));
        CreateXML(theRoom, Application.dataPath + "/Resources/" + this.filePath  + data.id.ToString() + ".xml");
    }

//--------Serialization / Deserialization------------

    private string UTF8ByteArrayToString(byte[] characters)
    {
        
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return constructedString;
    }
    
    private byte[] StringToUTF8ByteArray(string pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }
    
    private string SerializeObject(object pObject, System.Type type)
    {
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        XmlSerializer xs = new XmlSerializer(type);
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        // The writer's stream is the same MemoryStream; the writer is not flushed before reading
        // it back.
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }
    
    private object DeserializeObject(string pXmlizedString, System.Type type)
    {
        XmlSerializer xs = new XmlSerializer(type);
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        // Reads straight from the stream; the writer made above is not used.
        return xs.Deserialize(memoryStream);
    }
    
    private void CreateXML(string data, string path)
    {
			StreamWriter writer;
			FileInfo t = new FileInfo(path);
			// An existing file is deleted and rewritten rather than appended to.
			if(!t.Exists)
			{
				writer = t.CreateText();
			}
			else
			{
				t.Delete();
				writer = t.CreateText();
			}
			writer.Write(data);
			writer.Close();
			Debug.Log("File written.");
    }

}
