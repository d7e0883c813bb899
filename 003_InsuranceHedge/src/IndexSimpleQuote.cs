/*
 * Holds a named quote value and writes its name and value as semicolon-terminated lines under a
 * [QUOTE] header.
 */
using System;
using System.Text;

using QLNet;


namespace InsuranceHedge {
  public class IndexSimpleQuote : IParaText {
    public string Name_;
    public double Value_;
    public DateTime ReferenceDate_;


    public IndexSimpleQuote() {
    }

    public string build_paratxt() {
      var builder = new StringBuilder();
      string sep = ";";

      builder.AppendLine( "[QUOTE]" );
      builder.AppendLine( "NAME=" + Name_ + sep );
      // Value_ is turned into text with the current culture's default double format.
      builder.AppendLine( "QUOTE_VALUE=" + Value_ + sep );

      return builder.ToString();
    }
  }
}
