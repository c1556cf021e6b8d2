/*
 * A ConstantObjectPool under its own component name, with no added behaviour.
 */
using UnityEngine;

public class ObstaclePool : ConstantObjectPool {

}
