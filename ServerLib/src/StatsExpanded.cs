/*
 * Holds one display row for a stat: a title, plus base and bonus values already converted from
 * stored units to what is shown. The constructors divide tenth-stored stats by 10 and pass crit
 * size through BattleModel.getRealCritSize. The string properties then add an x prefix for crit
 * size and a % suffix for percent stats, and total_value sums both columns.
 */
using System;

public class StatsExpanded
{
	public string title;

	public float value;

	public float value_bonus;

	public StatsType stats_type;

	public string string_value
	{
		get
		{
			// Example: accuracy 12.5 gives "12.5%", and crit size 2.5 gives "x2.5".
			return string.Format("{2}{0}{1}", this.value, this.added_string, this.prefix_string);
		}
	}

	public string string_value_bonus
	{
		get
		{
			// The bonus always gets a leading +, whatever its sign.
			return string.Format("+{2}{0}{1}", this.value_bonus, this.added_string, this.prefix_string);
		}
	}

	public string added_string
	{
		get
		{
			string result = string.Empty;
			if (StatsController.isStatInPercent(this.stats_type))
			{
				result = "%";
			}
			return result;
		}
	}

	public string prefix_string
	{
		get
		{
			string result = string.Empty;
			if (StatsController.isStatCritSize(this.stats_type))
			{
				result = "x";
			}
			return result;
		}
	}

	public float total_value
	{
		get
		{
			return this.value_bonus + this.value;
		}
	}

	public StatsExpanded(string title, int value, int value_bonus, StatsType stats_type)
	{
		this.title = title;
		this.value = value;
		this.value_bonus = value_bonus;
		this.stats_type = stats_type;
		// Tenth-stored stats are scaled for display, so 125 becomes 12.5.
		if (StatsController.isStatFloat(stats_type))
		{
			this.value = StatsExpanded.toPersent(value);
			this.value_bonus = StatsExpanded.toPersent(value_bonus);
		}
		if (StatsController.isStatCritSize(stats_type))
		{
			this.value = BattleModel.getRealCritSize((ushort)value);
			this.value_bonus = BattleModel.getRealCritSize((ushort)value_bonus);
		}
	}

	/// <summary>
	/// Does the same conversion, but takes the title from StatsController.getStatName.
	/// </summary>
	public StatsExpanded(int value, int value_bonus, StatsType stats_type)
	{
		this.title = StatsController.getStatName(stats_type);
		this.value = value;
		this.value_bonus = value_bonus;
		this.stats_type = stats_type;
		if (StatsController.isStatFloat(stats_type))
		{
			this.value = StatsExpanded.toPersent(value);
			this.value_bonus = StatsExpanded.toPersent(value_bonus);
		}
		if (StatsController.isStatCritSize(stats_type))
		{
			this.value = BattleModel.getRealCritSize((ushort)value);
			this.value_bonus = BattleModel.getRealCritSize((ushort)value_bonus);
		}
	}

	/// <summary>
	/// Divides by 10 and rounds to two decimals, e.g. 37 gives 3.7.
	/// </summary>
	private static float toPersent(int points)
	{
		return (float)Math.Round(points / 10.0, 2);
	}
}
