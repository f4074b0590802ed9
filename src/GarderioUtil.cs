using UnityEngine;
using System.IO;

/// <summary>
/// Binary resource files: read from a .bytes TextAsset, written under the Resources folder.
/// </summary>
public class GarderioUtil
{
	public delegate void ReadDelegate(BinaryReader br);
	public delegate void WriteDelegate(BinaryWriter bw);

	public static void ReadResFile(string _name, ReadDelegate _reader)
	{
		TextAsset asset = ResUtil.LoadTextAsset(_name);
		using (BinaryReader br = new BinaryReader(new MemoryStream(asset.bytes)))
		{
			_reader(br);
		}
	}

	public static void WriteResFile(string _name, WriteDelegate _writer)
	{
		string path = Path.Combine(Application.dataPath, "Resources", _name + ".bytes");
		Directory.CreateDirectory(Path.GetDirectoryName(path));
		using (BinaryWriter bw = new BinaryWriter(File.Create(path)))
		{
			_writer(bw);
		}
	}
}
