/*
 * Checks that an enum member's localized description is read through a subclass that supplies the
 * resource manager, and that a member without the attribute gives null.
 */
using Certes.Resources;
using Xunit;

namespace Certes.Tests
{
	public class ResourcesTests
	{
		// A caller's attribute: it subclasses the abstract one and sets its manager.
		class IntlDescriptionAttribute : LocalizedDescriptionAttribute
		{
			public IntlDescriptionAttribute(string key) : base(key)
			{
				_rm = ResourceLoader.IntlResources;
			}
		}

		enum Platform
		{
			[IntlDescription("OperatingSystem.WinXP")] Xp,
			Plain
		}

		[Fact]
		public void LocalizedDescriptionReadsKeyOfEnumMember()
		{
			// The lookup is repeated to show that a second call returns the same text.
			Assert.Equal("Windows XP", LocalizedDescriptionAttribute.GetDescriptionForObject(Platform.Xp));
			Assert.Equal("Windows XP", LocalizedDescriptionAttribute.GetDescriptionForObject(Platform.Xp));
			Assert.Null(LocalizedDescriptionAttribute.GetDescriptionForObject(Platform.Plain));
		}
	}
}
