/*
 * Converts an integer to Roman numerals digit by digit, looking each decimal digit up in the table
 * for its place.
 */
namespace ibex4.utils{internal class RomanNumerals{public RomanNumerals(){}private static readonly string[] ones={"", "I", "II", "III", "IV", "V", "VI", "VII", "VIII", "IX"};private static readonly string[] tens={"", "X", "XX", "XXX", "XL", "L", "LX", "LXX", "LXXX", "XC"};private static readonly string[] hundreds={"", "C", "CC", "CCC", "CD", "D", "DC", "DCC", "DCCC", "CM"};private static readonly string[] thousands={"", "M", "MM", "MMM", "MMMM"};
/// <summary>
/// Digits are taken from right to left and pushed, so popping gives the most significant first;
/// 1994 pushes IV, XC, CM, M and returns MCMXCIV. A thousands digit above 4 yields ERR in that
/// place.
/// </summary>
public static string convert(int n){System.Text.StringBuilder buffer=new System.Text.StringBuilder();buffer.Append(n);string x = buffer.ToString();System.Collections.Stack s=new System.Collections.Stack();for(int i=0;i<x.Length;++i){int j=x.Length-i-1;string y=x.Substring(j,1);int k=System.Convert.ToInt32(y, ibex4.utils.helpers.ByteHelper.NZFormat);string[] v=ones;switch(i){case 0:{v=ones;break;}case 1:{v=tens;break;}case 2:{v=hundreds;break;}case 3:{v=thousands;break;}}if(k>=0&&k<v.Length){s.Push(v[k]);}else{s.Push("ERR");}}buffer=new System.Text.StringBuilder();while(s.Count!=0){string str=(string)s.Pop();buffer.Append(str);}return buffer.ToString();}}}
