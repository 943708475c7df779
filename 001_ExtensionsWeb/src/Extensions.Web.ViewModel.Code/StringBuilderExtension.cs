/*
 * Appends a line indented four spaces per level: tabTime 2 prefixes eight spaces, and zero or a
 * negative count adds none.
 */
using System;
using System.Text;
namespace Extensions.Web.ViewModel.Code
{
    static class StringBuilderExtension
    {
        public static StringBuilder AppendLine(this StringBuilder stringBuilder, Int32 tabTime, string value)
        {
            string tab = "";
            for (Int32 i = 0; i < tabTime; i++)
            {
                tab += "    ";
            }
            return stringBuilder.AppendLine(tab + value);
        }
    }
}
