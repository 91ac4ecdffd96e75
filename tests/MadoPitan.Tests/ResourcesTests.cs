using System.Reflection;
using MadoPitan.Properties;
using Xunit;

namespace MadoPitan.Tests
{
    public class ResourcesTests
    {
        // A name without a value would leave a caption or a message box empty.
        [Fact]
        public void EveryNameHasAValue()
        {
            foreach (PropertyInfo p in typeof(Resources).GetProperties(BindingFlags.Public | BindingFlags.Static))
            {
                if (p.PropertyType != typeof(string)) continue;
                Assert.False(string.IsNullOrEmpty((string)p.GetValue(null)), p.Name);
            }
        }
    }
}
