/*
 * Declares SceneHelps, a MonoBehaviour with no fields or methods, so attaching it adds no
 * behaviour.
 */
using Dialogs;
using net.branovia.Dialogs.Dialogs;
using net.branovia.developer.Dialogs;
using net.branovia.developer.Model;
using net.branovia.developer.Model.Data;
using net.branovia.developer.View;
using Model;
using UnityEngine;

namespace net.branovia.developer.Scene
{

    public class SceneHelps : MonoBehaviour
    {
    }
}
