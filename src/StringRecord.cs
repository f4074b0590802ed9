/*
 * One localized text row, an index plus four language texts, read from a binary table or a keyed
 * sheet row and written back as binary.
 */
using System.IO;

public class StringRecord
{
	public int index;
	public string strText_kor;
	public string strText_jap;
	public string strText_eng;
	public string strText_cha;
	public StringRecord( BinaryReader br )
	{
		index		= br.ReadInt32();
		strText_kor	= br.ReadString();
		strText_jap	= br.ReadString();
		strText_eng	= br.ReadString();
		strText_cha	= br.ReadString();
	}
	public StringRecord( System.Collections.Generic.Dictionary<string, string> _data )
	{
		index = Converter.Get<int>( _data, "index" );
		strText_jap = Converter.Get<string>( _data, "JP" );
		strText_kor = Converter.Get<string>( _data, "KR" );
		strText_eng = Converter.Get<string>( _data, "EN" );
		strText_cha = Converter.Get<string>( _data, "CN" );
	}
	
	public void Write( BinaryWriter bw )
	{
		// The field order must match the BinaryReader constructor. BinaryWriter.Write throws on a
		// null string.
		bw.Write( index );
		bw.Write( strText_kor );
		bw.Write( strText_jap );
		bw.Write( strText_eng );
		bw.Write( strText_cha );
	}
}
