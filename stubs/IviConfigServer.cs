// Stand-in for the IVI Configuration Server, a Windows COM component that no registry serves:
// the store's four collections, each entry with the names it refers to, kept as XML.
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace IviConfigServerLib
{
public class IviEntry
	{
	[XmlAttribute]
	public string		Name;
	public string[]		Refs;
	}

public class IviConfigStore
	{
	public List<IviEntry>	SoftwareModules	= new List<IviEntry>(),
							HardwareAssets	= new List<IviEntry>(),
							DriverSessions	= new List<IviEntry>(),
							LogicalNames	= new List<IviEntry>();

	public static string	ProcessDefaultLocation	=> Path.GetFullPath( "IviConfigurationStore.xml" );

	// A missing file is an empty store.
	public static IviConfigStore Deserialize( string location )
		{
		if( !File.Exists( location ) )
			return new IviConfigStore();
		using( FileStream file = File.OpenRead( location ) )
			return (IviConfigStore)new XmlSerializer( typeof( IviConfigStore ) ).Deserialize( file );
		}

	public void Serialize( string location )
		{
		using( FileStream file = File.Create( location ) )
			new XmlSerializer( typeof( IviConfigStore ) ).Serialize( file, this );
		}
	}
}
