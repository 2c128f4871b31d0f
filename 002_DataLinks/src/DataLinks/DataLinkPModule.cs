/*
 * Empty base type that marks persistence modules for DataLinkPersistence.
 */
using UnityEngine;

namespace DataLinks {
  public abstract class DataLinkPModule : DataLinkModule {
  }
}
