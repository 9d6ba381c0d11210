using System.Collections.Generic;
using System.Linq;
using math.Scripts.Pages.Settings;
using UnityEngine;

namespace math.Scripts.Application
{
	/// <summary>
	/// The saved options and reward progress. The current reward is kept as its index followed by
	/// the indexes of the activities done for it; completed rewards as one bit each.
	/// </summary>
	public static class AppOptions
	{
		public const int RewardsCount = 4;
		private const string RewardActivityKey = "CurrentRewardActivity";
		private const string CompletedRewardsKey = "CompletedRewards";

		public static EnumCountingRange CountningRange
		{
			get { return (EnumCountingRange)PlayerPrefs.GetInt("CountningRange"); }
			set { PlayerPrefs.SetInt("CountningRange", (int)value); }
		}

		public static EnumAdditionRange AdditionRange
		{
			get { return (EnumAdditionRange)PlayerPrefs.GetInt("AdditionRange"); }
			set { PlayerPrefs.SetInt("AdditionRange", (int)value); }
		}

		public static EnumSubtractionRange SubtractionRange
		{
			get { return (EnumSubtractionRange)PlayerPrefs.GetInt("SubtractionRange"); }
			set { PlayerPrefs.SetInt("SubtractionRange", (int)value); }
		}

		public static EnumAdvancedExerciseRange AdvancedExerciseRange
		{
			get { return (EnumAdvancedExerciseRange)PlayerPrefs.GetInt("AdvancedExerciseRange"); }
			set { PlayerPrefs.SetInt("AdvancedExerciseRange", (int)value); }
		}

		public static EnumFindMatchSize FindMatchSize
		{
			get { return (EnumFindMatchSize)PlayerPrefs.GetInt("FindMatchSize"); }
			set { PlayerPrefs.SetInt("FindMatchSize", (int)value); }
		}

		public static EnumCompareRange CompareRange
		{
			get { return (EnumCompareRange)PlayerPrefs.GetInt("CompareRange"); }
			set { PlayerPrefs.SetInt("CompareRange", (int)value); }
		}

		public static EnumCountBalloons CountBalloons
		{
			get { return (EnumCountBalloons)PlayerPrefs.GetInt("CountBalloons"); }
			set { PlayerPrefs.SetInt("CountBalloons", (int)value); }
		}

		/// <summary>
		/// A new list: the current reward's index, then the activities done for it.
		/// </summary>
		public static List<int> GetCurrentRewardActivity()
		{
			return PlayerPrefs.GetString(RewardActivityKey, "0").Split(',').Select(int.Parse).ToList();
		}

		/// <summary>
		/// With isReward, starts reward value with no activities done; else adds activity value.
		/// </summary>
		public static void SetCurrentRewardActivity(int value, bool isReward)
		{
			PlayerPrefs.SetString(RewardActivityKey,
				isReward ? value.ToString() : PlayerPrefs.GetString(RewardActivityKey, "0") + "," + value);
		}

		public static List<bool> GetCompletedList()
		{
			var completed = PlayerPrefs.GetInt(CompletedRewardsKey);
			return Enumerable.Range(0, RewardsCount).Select(i => (completed & (1 << i)) != 0).ToList();
		}

		public static void SetRewardCompleted(int index)
		{
			PlayerPrefs.SetInt(CompletedRewardsKey, PlayerPrefs.GetInt(CompletedRewardsKey) | (1 << index));
		}

		/// <summary>
		/// Forgets the completed rewards and the activities done for the current reward.
		/// </summary>
		public static void ClearRewardsData()
		{
			PlayerPrefs.DeleteKey(CompletedRewardsKey);
			SetCurrentRewardActivity(GetCurrentRewardActivity()[0], true);
		}
	}
}
