/*
 * Runs the ConfigStoreMgr entry point with flag strings, the same way the installer does, and
 * checks its exit code, its console output and the store file it leaves behind. run captures
 * standard output into output and changes into the test's own folder first, so the store file is
 * read and written there. The tests cover adding and removing each kind of entry, repeated adds,
 * the order of removal against adding, an unreadable store and unknown flags.
 */
using System;
using System.IO;
using System.Reflection;
using Xunit;

// Runs the program through its entry point, as the installer does, in a fresh temporary folder.
public class ConfigStoreMgrTests
	{
	private string	folder	= Directory.CreateTempSubdirectory().FullName,
					output;
	private string	store	=> File.ReadAllText( folder + "/IviConfigurationStore.xml" );

	private int run( string flags )
		{
		StringWriter	writer	= new StringWriter();
		Console.SetOut( writer );
		// This must happen before Invoke, because the store's default location is a full path
		// resolved against the current directory.
		Directory.SetCurrentDirectory( folder );
		// RemoveEmptyEntries turns "" into an empty argument array, so the program runs with no
		// flags at all.
		string[]		args	= flags.Split( ' ', StringSplitOptions.RemoveEmptyEntries );
		int				code	= (int)Assembly.Load( "ConfigStoreMgr" ).EntryPoint.Invoke( null, new object[] { args } );
		output	= writer.ToString();
		return code;
		}

	// Names follow the driver prefix; an empty one is the software module.
	[Theory]
	[InlineData( "", "-m", " _Sample", "_Hardware" )]
	[InlineData( "", "-h", "_Hardware", "_Session" )]
	[InlineData( "", "-s", "_Hardware _Session", "_LogicalName" )]
	[InlineData( "", "-l", "_Hardware _Session _LogicalName", "" )]
	[InlineData( "-l", "-lx", "_Session", "_LogicalName" )]
	[InlineData( "-l", "-sx", "_Hardware", "_Session _LogicalName" )]
	[InlineData( "-m -l", "-hx", " _Sample", "_Hardware _Session _LogicalName" )]
	[InlineData( "-m -s", "-mx", "_Session", " _Sample" )]
	public void EachFlagChangesItsEntries( string before, string flags, string present, string absent )
		{
		run( before );
		Assert.Equal( 0, run( flags ) );
		Assert.Contains( "Action Log:", output );
		// " _Sample" splits into "" and "_Sample", so the check covers the bare "AGN8241A" module
		// name as well as its sample session.
		foreach( string name in present.Split( ' ' ) )
			Assert.Contains( "\"AGN8241A" + name + "\"", store );
		foreach( string name in absent.Split( ' ' ) )
			Assert.DoesNotContain( "\"AGN8241A" + name + "\"", store );
		}

	[Fact]
	public void AddingAgainKeepsOneEntryAndRemovalsRunFirst()
		{
		run( "-l" );
		run( "-l" );
		Assert.Contains( "Already present logical name", output );
		run( "-lx -l" );
		Assert.Contains( "Removed logical name", output );
		// Two pieces means exactly one logical name remains. Removal runs before adding, so the
		// entry is removed and then added back; in the other order the add would report Already
		// present and the removal would leave none.
		Assert.Equal( 2, store.Split( "_LogicalName\"" ).Length );
		}

	[Fact]
	public void UnreadableStoreExits2Or0WithZ()
		{
		File.WriteAllText( folder + "/IviConfigurationStore.xml", "bad" );
		Assert.Equal( 2, run( "-l" ) );
		Assert.Equal( 0, run( "-z -l" ) );
		Assert.Equal( "bad", store );
		}

	[Fact]
	public void NoFlagExits0AndUnknownFlagExits1LeavingTheStore()
		{
		Assert.Equal( 0, run( "" ) );
		run( "-l" );
		string	before	= store;
		// Because of the unknown -q, the program exits with 1 and -lx is never applied.
		Assert.Equal( 1, run( "-lx -q" ) );
		Assert.Equal( before, store );
		}
	}
