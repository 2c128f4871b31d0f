/*
 * Base for leaderboard back ends: every default returns false without acting, and the SubmitScore
 * default never calls onDone.
 */
using UnityEngine;

namespace DataLinks {
  public abstract class DataLinkLBModule : DataLinkModule {
    public virtual bool SubmitScore(string id, int score, BaseDelegate onDone) { return false; }
    public virtual bool ShowLeaderboard(string id) { return false; }
    public virtual bool ShowLeaderboards() { return false; }
  }
}
