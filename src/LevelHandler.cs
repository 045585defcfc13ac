/*
 * Plain holder, not a MonoBehaviour, for one public BulletFactory reference.
 */
using UnityEngine;

public class LevelHandler {
    public BulletFactory mBulletFactory;
      
}
