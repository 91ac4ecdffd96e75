using System.Globalization;
using System.Reflection;
using MadoPitan.Properties;
using Xunit;

namespace MadoPitan.Tests
{
    public class ResourcesTests
    {
        // A name without a value would leave a caption or a message box empty; the English table
        // (en-US\MadoPitan.resources.dll) must answer every name too, and in English.
        [Fact]
        public void EveryNameHasAValueInBothLanguages()
        {
            string[] titles = new string[2];
            string[] cultures = { "ja-JP", "en-US" };
            for (int i = 0; i < cultures.Length; i++)
            {
                Resources.Culture = CultureInfo.GetCultureInfo(cultures[i]);
                foreach (PropertyInfo p in typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static))
                {
                    if (p.PropertyType != typeof(string)) continue;
                    Assert.False(string.IsNullOrEmpty((string)p.GetValue(null)), cultures[i] + " " + p.Name);
                }
                titles[i] = Resources.Wnd_Title;
            }
            Assert.NotEqual(titles[0], titles[1]);
        }
    }
}
