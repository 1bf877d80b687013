// Stand-in for the Camera Filter Pack (image effects): the filters that the scripts and the scenes
// name, each an empty component, since nothing is rendered.
using UnityEngine;

public class CameraFilterPack_TV_ARCADE : MonoBehaviour { }
public class CameraFilterPack_FX_Ascii : MonoBehaviour { }
public class CameraFilterPack_Blur_Focus : MonoBehaviour { }
public class CameraFilterPack_Color_Invert : MonoBehaviour { }
public class CameraFilterPack_Distortion_Wave : MonoBehaviour { }
