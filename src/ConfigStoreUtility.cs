/*
 * Loads the IVI configuration store from the process default location when constructed, edits its
 * four entry lists in memory, and writes the whole store back only when Update is called. Every
 * entry name is the prefix plus a fixed suffix, and each add or remove that does something appends
 * a line to ActionLog. Sessions and logical names refer to other entries by name, but add stores
 * these references without checking that the targets exist.
 */
using System.Collections.Generic;
using IviConfigServerLib;

namespace Agilent.API.N6030A.IviConfigStore
{
// Each entry is named from the driver prefix, so another driver's entries never clash.
internal class ConfigStoreUtility
	{
	private IviConfigServerLib.IviConfigStore	store;
	private string		location	= IviConfigServerLib.IviConfigStore.ProcessDefaultLocation,
						prefix;
	public List<string>	ActionLog	= new List<string>();

	public ConfigStoreUtility( string prefix )
		{
		this.prefix	= prefix;
		store		= IviConfigServerLib.IviConfigStore.Deserialize( location );
		}

	public void AddSoftwareModule()			{ add( store.SoftwareModules, "software module", "" ); }
	public void AddSampleDriverSession()	{ add( store.DriverSessions, "driver session", "_Sample", prefix ); }
	public void AddHardwareAssets()			{ add( store.HardwareAssets, "hardware asset", "_Hardware" ); }
	/// <summary>
	/// With prefix "AGN8241A" this adds "AGN8241A_Session", whose Refs are "AGN8241A" and
	/// "AGN8241A_Hardware".
	/// </summary>
	public void AddDriverSessions()			{ add( store.DriverSessions, "driver session", "_Session", prefix, prefix + "_Hardware" ); }
	public void AddLogicalNames()			{ add( store.LogicalNames, "logical name", "_LogicalName", prefix + "_Session" ); }

	public void RemoveLogicalNames()		{ remove( store.LogicalNames, "logical name", "_LogicalName" ); }
	public void RemoveDriverSessions()		{ remove( store.DriverSessions, "driver session", "_Session" ); }
	public void RemoveHardwareAssets()		{ remove( store.HardwareAssets, "hardware asset", "_Hardware" ); }
	/// <summary>
	/// The "_Sample" session that AddSampleDriverSession creates refers to the module by the bare
	/// prefix, so it is removed together with the module.
	/// </summary>
	public void RemoveSoftwareModule()
		{
		remove( store.DriverSessions, "driver session", "_Sample" );
		remove( store.SoftwareModules, "software module", "" );
		}

	public void Update()
		{
		// Replaces the file's whole contents with the in-memory store, so edits that were never
		// loaded into this instance are overwritten.
		store.Serialize( location );
		ActionLog.Add( "Updated configuration store " + location );
		}

	private void add( List<IviEntry> entries, string kind, string suffix, params string[] refs )
		{
		string	name	= prefix + suffix;
		// An existing name is left as it is, including its Refs, so calling an Add method twice
		// leaves a single entry.
		if( entries.Exists( e => e.Name == name ) )
			{
			ActionLog.Add( "Already present " + kind + " " + name );
			return;
			}
		entries.Add( new IviEntry { Name = name, Refs = refs } );
		ActionLog.Add( "Added " + kind + " " + name );
		}

	private void remove( List<IviEntry> entries, string kind, string suffix )
		{
		// RemoveAll drops every entry with the name; if none match, nothing is logged.
		if( entries.RemoveAll( e => e.Name == prefix + suffix ) > 0 )
			ActionLog.Add( "Removed " + kind + " " + prefix + suffix );
		}
	}
}
