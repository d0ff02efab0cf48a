using System;
using System.Collections.Generic;

namespace Core.Extensions
{
	public static class CollectionExtension
	{
		/// <summary>
		/// 辞書にする (キーが重複したものは先のものを残す)
		/// </summary>
		public static Dictionary<TKey, T> ToSafeDictionary<TKey, T>(this IEnumerable<T> source, Func<T, TKey> keySelector)
		{
			var result = new Dictionary<TKey, T>();
			foreach (var item in source)
			{
				var key = keySelector(item);
				if (!result.ContainsKey(key))
				{
					result.Add(key, item);
				}
			}
			return result;
		}

		public static string JoinString(this IEnumerable<string> source, string separator)
		{
			return string.Join(separator, source);
		}

		public static void ForEach<T>(this IEnumerable<T> source, Action<T> action)
		{
			foreach (var item in source)
			{
				action(item);
			}
		}

		/// <summary>
		/// 先頭の要素を取り出す
		/// </summary>
		public static T Dequeue<T>(this List<T> list)
		{
			var item = list[0];
			list.RemoveAt(0);
			return item;
		}
	}
}
