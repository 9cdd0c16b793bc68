using System;

namespace Agilent.API.N6030A.IviConfigStore
{
internal class ConfigStoreMgr
	{
	/// <summary>
	/// OPERATION FLAGS:
	///
	///     "-m"     Add software module and sample driver session
	///     "-mx"    Remove software module
	///     "-h"     Add hardware assets
	///     "-hx"    Remove hardware assets, driver sessions and lognames
	///     "-s"     Add driver sessions and hardware assets
	///     "-sx"    Remove driver sessions and lognames
	///     "-l"     Add lognames, driver sessions and hardware assets
	///     "-lx"    Remove lognames
	///     "-z"     Exit with 0 if the config store cannot be opened
	/// </summary>

		[STAThread]
		static int Main(string[] args)
		{
		// Running with no flags is not an error and exits 0.
		if( args == null || args.Length == 0 )
			{
			System.Console.WriteLine( "No operations selected. Exiting." );
			return 0;
			}
		int			exitCode	= 0;

		// Flags combine: a broader flag also sets the flags its entries depend on, e.g. "-l" sets
		// lognames, sessions and hardware.
		bool		addModule			= false,
					removeModule		= false,
					addHardware			= false,
					removeHardware		= false,
					addDriver			= false,
					removeDriver		= false,
					addLognames			= false,
					removeLognames		= false,
					ignoreOpenFailure	= false;
		foreach( string rArg in args )
			{
			switch( rArg )
				{
				case "-m":
					addModule	= true;
					break;
				case "-mx":
					removeModule=true;
					break;
				case "-h":
					addHardware	= true;
					break;
				case "-hx":
					removeHardware=true;
					removeDriver=true;
					removeLognames=true;
					break;
				case "-s":
					addDriver	= true;
					addHardware	= true;
					break;
				case "-sx":
					removeDriver	= true;
					removeLognames= true;
					break;
				case "-l":
					addLognames		= true;
					addHardware		= true;
					addDriver		= true;
					break;
				case "-lx":
					removeLognames=true;
					break;
				case "-z":
					ignoreOpenFailure=true;
					break;
				default:
					System.Console.WriteLine( "Illegal option flag. Exiting." );
					// Any unknown flag stops the run before the store is opened, so nothing is
					// changed.
					return 1;
				}
			}

		ConfigStoreUtility	scs		= null;
		try
			{
			scs	= new ConfigStoreUtility("AGN8241A");
			}
		catch( Exception e )
			{
			showException( e );
			// With "-z" a store that cannot be opened exits 0, so the installer goes on. Without
			// it the exit code is 2.
			return ignoreOpenFailure ?  0:2;
			}
		try
			{
			// Removals run before additions, so one call can both clear and re-add entries. The
			// order is lognames, sessions, hardware, module, which removes entries that refer to
			// others before the entries they refer to.
			if( removeLognames		)	scs.RemoveLogicalNames();
			if( removeDriver		)	scs.RemoveDriverSessions();
			if( removeHardware		)	scs.RemoveHardwareAssets();
			if( removeModule		)	scs.RemoveSoftwareModule();
			// Update is called only when some removal was asked for.
			if( removeLognames | removeDriver | removeHardware | removeModule ) scs.Update();

			if( addModule			)	{
										scs.AddSoftwareModule();
										scs.AddSampleDriverSession();
										}
			if( addHardware			)	scs.AddHardwareAssets();
			if( addDriver			)	scs.AddDriverSessions();
			if( addLognames			)	scs.AddLogicalNames();
			if( addModule | addHardware | addDriver | addLognames	)	scs.Update();
			}
		catch( Exception e )
			{
			showException( e );
			// A failure partway through still falls through to print the log, so the actions taken
			// before it are shown.
			exitCode	= 2;
			}

		//	Let the user know what we did
		if( scs != null )
			{
			System.Console.WriteLine( "Action Log:" );
			foreach( string log in scs.ActionLog )
				System.Console.WriteLine( log );
			}
		return exitCode;
		}

	private static void showException( Exception e )
		{
		System.Console.WriteLine( "Exception: " + e.Message );
		}
	}
}
