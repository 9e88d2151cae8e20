/*
 * Reflection helpers that map enum values to their DescriptionAttribute text and back. Each reads
 * the attribute from the field named by the value's ToString.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Launcher.Share.Extensions
{
    public static class EnumExtension
    {
        /// <summary>
        /// Falls back to the member name when there is no description, so Games.@default yields
        /// "default".
        /// </summary>
        public static string GetEnumDescription(this System.Enum value)
        {
            var attributes = (DescriptionAttribute[])value.GetType().GetField(value.ToString())
                    .GetCustomAttributes(typeof(DescriptionAttribute), false);

            if (attributes != null && attributes.Any())
            {
                return attributes.First().Description;
            }

            return value.ToString();
        }

        /// <summary>
        /// Only the receiver's type is used. Values without a description are skipped, so Games
        /// gives Diablo II and Lineage II.
        /// </summary>
        public static List<string> GetListEnumDescription(this System.Enum enu)
        {
            var enumGames = new List<string>();

            var enumValues = Enum.GetValues(enu.GetType());

            foreach (var item in enumValues)
            {
                var attributes = (DescriptionAttribute[])item.GetType().GetField(item.ToString())
                    .GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes != null && attributes.Any())
                {
                    enumGames.Add(attributes.First().Description);
                }
            }

            return enumGames;
        }

        public static T FindEnumByDescription<T>(this T enu, string description)
        {
            var enumValues = Enum.GetValues(enu.GetType());

            foreach (var item in enumValues)
            {
                var attributes = (DescriptionAttribute[])item.GetType().GetField(item.ToString())
                   .GetCustomAttributes(typeof(DescriptionAttribute), false);

                if (attributes != null && attributes.Any())
                {
                    if (attributes.First().Description.Contains(description))
                    {
                        return (T)item;
                    }
                }

            }

            return default(T);
        }
    }
}
