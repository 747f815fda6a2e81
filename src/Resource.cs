#pragma warning disable 1591

namespace SovietChallengeJavelin1980
{
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Novell.MonoDroid.Build.Tasks", "1.0.0.0")]
	public partial class Resource
	{
		
		public static void UpdateIdValues()
		{
		}
		
		public partial class Attribute
		{
			
			private Attribute() {}
		}
		
		public partial class Drawable
		{
			
			// aapt resource value: 0x7f020000
			public const int Icon =  2130837504;
			
			// aapt resource value: 0x7f020001
			public const int Splash =  2130837505;
			
			private Drawable() {}
		}
		
		public partial class Raw
		{
			
			// aapt resource value: 0x7f030000
			public const int aut_anthem =  2130903040;
			
			// aapt resource value: 0x7f030001
			public const int bel_anthem =  2130903041;
			
			// aapt resource value: 0x7f030002
			public const int can_anthem =  2130903042;
			
			// aapt resource value: 0x7f030003
			public const int cze_anthem =  2130903043;
			
			// aapt resource value: 0x7f030004
			public const int ddr_anthem_fast =  2130903044;
			
			// aapt resource value: 0x7f030005
			public const int denmark_anthem =  2130903045;
			
			// aapt resource value: 0x7f030006
			public const int esp_anthem_fast =  2130903046;
			
			// aapt resource value: 0x7f030007
			public const int fin_anthem_fast =  2130903047;
			
			// aapt resource value: 0x7f030008
			public const int fra_anthem_fast =  2130903048;
			
			// aapt resource value: 0x7f030009
			public const int frg_anthem_fast =  2130903049;
			
			// aapt resource value: 0x7f03000a
			public const int italy_anthem =  2130903050;
			
			// aapt resource value: 0x7f03000b
			public const int menu =  2130903051;
			
			// aapt resource value: 0x7f03000c
			public const int ned_anthem =  2130903052;
			
			// aapt resource value: 0x7f03000d
			public const int norway_anthem =  2130903053;
			
			// aapt resource value: 0x7f03000e
			public const int pol_anthem =  2130903054;
			
			// aapt resource value: 0x7f03000f
			public const int sui_anthem =  2130903055;
			
			// aapt resource value: 0x7f030010
			public const int sweden_anthem =  2130903056;
			
			// aapt resource value: 0x7f030011
			public const int uk_anthem_fast =  2130903057;
			
			// aapt resource value: 0x7f030012
			public const int usa_anthem_fast =  2130903058;
			
			// aapt resource value: 0x7f030013
			public const int ussr_anthem_fast =  2130903059;
			
			private Raw() {}
		}
		
		public partial class String
		{
			
			// aapt resource value: 0x7f040001
			public const int ApplicationName =  2130968577;
			
			// aapt resource value: 0x7f040000
			public const int Hello =  2130968576;
			
			private String() {}
		}
		
		public partial class Style
		{
			
			// aapt resource value: 0x7f050000
			public const int Theme_Splash =  2131034112;
			
			private Style() {}
		}
	}
}
#pragma warning restore 1591
