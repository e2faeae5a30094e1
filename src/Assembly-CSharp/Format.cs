/*
 * Turns a target DateTime into an hh:mm:ss countdown string, showing zero for dates already past.
 */
using System;
using UnityEngine;

public class Format : MonoBehaviour {
  private static TimeSpan CountDown(DateTime date) {
    TimeSpan remaining = date - DateTime.Now;
    if (remaining.Ticks < 0) {
      remaining = new TimeSpan(0);
    }
    return remaining;
  }

  private static string DateToCounter(DateTime date) {
    return TimeToCounter(CountDown(date));
  }

  private static string TimeToCounter(TimeSpan time) {
    // Days are dropped, so 1 day 2 hours left shows as 02:00:00.
    return String.Format("{0:d2}:{1:d2}:{2:d2}", time.Hours, time.Minutes, time.Seconds);
  }
}
