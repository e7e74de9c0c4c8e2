/*
 * Field-only records: one holds long counters; the other is created with a function timestamp and
 * adds line and sub timestamps and a line number.
 */
namespace BrideTo.Core;

internal class MonEntry
{
  public MonEntry()
  {
  }

  internal long totalcpu;
  internal long localcpu;
  internal long count;
  internal long gencpu;
  internal long gencount;
}

internal class MonRec
{
  internal MonRec(long time) => function_timestamp = time;

  internal long function_timestamp;
  internal long line_timestamp;
  internal long sub_timestamp;
  internal int line_number;
}
