using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

namespace App.Choices
{
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0"), DebuggerNonUserCode]
	internal class SampleBankResources
	{
		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					resourceMan = new ResourceManager("¬é¨§®†¤¬¬¤¢‹ã", typeof(SampleBankResources).Assembly);
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static byte[] GetSampleBlob()
		{
			object blob = ResourceManager.GetObject(Text.StringTable.GetString353(), resourceCulture);
			return (byte[]) blob;
		}

		internal static byte[] GetSampleBlobSecond()
		{
			object blob = ResourceManager.GetObject(Text.StringTable.GetString354(), resourceCulture);
			return (byte[]) blob;
		}

		internal SampleBankResources()
		{
		}
	}
}
