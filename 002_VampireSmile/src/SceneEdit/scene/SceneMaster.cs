/*
 * Sets the scene's master colour for the current video time. It defaults to white (1, 1, 1). If a
 * layer named "master" has keyframes, its r, g and b are interpolated linearly from the keyframe
 * active at that time to the next one in the list.
 */
namespace SceneEdit.scene
{
    class SceneMaster
    {
        internal static void Update(Video video, Scene scene)
        {
            float masterR = 1f;
            float masterG = 1f;
            float masterB = 1f;
            scene.r = masterR;
            scene.g = masterG;
            scene.b = masterB;
            for (int i = 0; i < scene.layer.Count; i++)
            {
                Layer layer = scene.layer[i];
                if (layer != null && layer.name == "master" && layer.keyframe.Count > 0)
                {
                    // n and t track the latest keyframe at or before video.time. Because t starts
                    // at 0, only times above 0 qualify; if none does, n stays 0.
                    int n = 0;
                    float t = 0;
                    for (int k = 0; k < layer.keyframe.Count; k++)
                    {
                        Keyframe mk = layer.keyframe[k];
                        if (mk.time <= video.time && mk.time > t)
                        {
                            n = k;
                            t = mk.time;
                        }
                    }
                    Keyframe startKf = layer.keyframe[n];
                    {
                        masterR = startKf.r;
                        masterG = startKf.g;
                        masterB = startKf.b;
                    }
                    if (n < layer.keyframe.Count - 1)
                    {
                        // The next keyframe in list order is the target, so keyframes should be
                        // sorted by time. Past the last keyframe, the colour holds.
                        Keyframe endKf = layer.keyframe[n + 1];
                        {
                            // Example: start time 1 with r 0, end time 3 with r 1, video time 2
                            // gives x = 0.5 and r = 0.5.
                            float x = (video.time - startKf.time) / (endKf.time - startKf.time);
                            masterR = startKf.r + (endKf.r - startKf.r) * x;
                            masterG = startKf.g + (endKf.g - startKf.g) * x;
                            masterB = startKf.b + (endKf.b - startKf.b) * x;
                        }
                    }
                    scene.r = masterR;
                    scene.g = masterG;
                    scene.b = masterB;
                    // Only the first master layer with keyframes counts.
                    break;
                }
            }
        }
    }
}
