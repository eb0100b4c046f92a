/*
 * Converts a number between units and returns it as a string. Temperatures go through Celsius, and
 * every other category scales by unit factors.
 */
namespace MelvaDex.Core.ViewModels.Tools.UnitConverter
{
	public class UnitConverter
	{
		public static string Convert(double value, string categoryResourceId, double sourceUnit, double targetUnit)
		{
			var convertedValue = categoryResourceId == "temperature"
			? ConvertTemperature(value, sourceUnit, targetUnit)
			: ConvertBaseEqualsOne(value, sourceUnit, targetUnit);

			return System.Convert.ToString(convertedValue);
		}

		private static double ConvertBaseEqualsOne(double value, double sourceUnit, double targetUnit)
		{
			// Example: 2 with sourceUnit 1 and targetUnit 1000 gives 2000.
			return (value / sourceUnit) * targetUnit;
		}

		private static double ConvertTemperature(double value, double sourceUnit, double targetUnit)
		{
			double convertedValue;

			// Example: 212 from unit 32 to unit 273.15 gives (212 − 32) × 5/9 = 100, then 373.15.
			// Any other unit value counts as Celsius.
			switch (sourceUnit)
			{
				case 32:
					convertedValue = ((value - 32) * 5.0 / 9.0);
					break;
				case 273.15:
					convertedValue = value - 273.15;
					break;
				default:
					convertedValue = value;
					break;
			}

			switch (targetUnit)
			{
				case 32:
					convertedValue = (1.8 * convertedValue + 32);
					break;
				case 273.15:
					convertedValue = convertedValue + 273.15;
					break;
			}
			return convertedValue;
		}

	}
}
