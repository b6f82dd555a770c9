/*
 * Percent-escapes plus signs and ampersands. The constructor joins the escaped dictionary keys
 * into one regex alternation, and Escape replaces each match with its mapped code, so "a+b&c"
 * becomes "a%2bb%26c".
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;

public class FastEscaper
{
    private readonly IDictionary<string, string> m_characterDictionary;
    private Regex m_regex;
    private MatchEvaluator m_eval;

    public FastEscaper()
    {
        m_characterDictionary = new Dictionary<string, string>() { { "+", "%2b" }, { "&", "%26" } };
        m_regex = new Regex(string.Join("|", m_characterDictionary.Keys.Select(k => Regex.Escape(k)).ToArray()));
        m_eval = m => m_characterDictionary[m.Value];
    }

    public string Escape(string input)
    {
        return m_regex.Replace(input, m_eval);
    }
}
