/*
 * Typed application settings exposed through one shared, synchronized instance that the static
 * constructor creates before Default is first read.
 */
using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace MsFirmwareUpdater.Properties {
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "1" +
        "1.0.0.0")]
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase {
        
        private static Settings defaultInstance;

		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
        [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
        public static Settings Default {
			[MethodImpl(MethodImplOptions.NoInlining)]
            get {
                // Always returns the same instance made in the static constructor, so changes made
                // through Default are seen by every caller.
                return defaultInstance;
            }
        }

		[MethodImpl(MethodImplOptions.NoInlining)]
		static Settings()
		{
			// Synchronized wraps the new Settings so that reads and writes from several threads
			// are serialized by a lock.
			defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		}
	}
}
