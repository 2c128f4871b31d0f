/*
 * Base for platform link builders: every method defaults to doing nothing, so a platform module
 * overrides only the links it supports, and the rest stay silent no-ops when DataLink.url calls
 * them.
 */
using UnityEngine;

namespace DataLinks {
  public abstract class DataLinkURLModule : DataLinkModule {
    public virtual void SetupURL() {
    }
    
    public virtual void OpenURL(string url) {
    }

    public virtual void OpenMoreGames() {
    }
    
    public virtual void OpenHighscore() {
    }

    public virtual void OpenHomepage() {
    }
    
    public virtual void OpenCategory() {
    }
    
    public virtual void OpenTags() {
    }

    public virtual void OpenPlaystore() {
    }

    public virtual void OpenAppstore() {
    }

    public virtual void OpenTwitter() {
    }

    public virtual void OpenFacebook() {
    }
    
    public virtual void OpenWalkthrough() {
    }

    public virtual void OpenDownload() {
    }

    public virtual void OpenDisclaimer() {
    }
    
    public virtual void SubmitScoreURL(int score) {
    }
  }
}
