/*
 * Drives a shared static camera from a scene's keyframed "cam" layer and maps world points to
 * screen points with it. The Update overloads funnel into the six-argument one. It picks the cam
 * keyframe current at video.time, interpolates position and angle toward the next list entry, then
 * snaps or eases the static location and rotation to that target. GetScreenLoc reads that same
 * static state.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace SceneEdit.scene
{
    public class SceneCam
    {
        /// <summary>
        /// X and Y are the camera centre; Z is a zoom factor multiplied into every screen position.
        /// </summary>
        public static Vector3 location;
        public static float rotation;

        /// <summary>
        /// E.g. point (100, 50, 1) and camera (20, 10, 2) give (160, 80) plus half the screen size.
        /// </summary>
        public static Vector2 GetScreenLoc( Vector3 loc )
        {
            return ( new Vector2( loc.X, loc.Y ) - new Vector2( location.X, location.Y ) ) * loc.Z * location.Z + director.ScrollManager.screenSize / 2;
        }
        
        internal static void Update( Video video, Scene scene, float frameTime )
        {
            Update( video, scene, false, frameTime );
        }

        internal static void Update( Video video, Scene scene, bool smooth, float frameTime )
        {
            Update( video, scene, smooth, frameTime, 1.0f, new Vector4() );
        }

        internal static void Update( Video video, Scene scene, bool smooth, float frameTime, float rotSpeed, Vector4 delta )
        {
            // Without smoothing the pose restarts at (0, 0), zoom 1 and no rotation, which is also
            // the result when no cam layer is found.
            if( !smooth )
            {
                location = new Vector3( 0, 0, 1 );
                rotation = 0;
            }

            if( frameTime > 1 / 30.0f )
                frameTime = 1 / 30.0f;

            for( int i = 0; i < scene.layer.Count; i++ )
            {
                Layer l = scene.layer[i];
                if( l != null )
                {
                    if( l.name == "cam" && l.keyframe.Count > 0 )
                    {
                        int minKeyframe = 0;
                        float time = 0;
                        // Keeps the latest keyframe not after video.time; index 0 stays the
                        // default when no keyframe has a positive time at or before it.
                        for( int j = 0; j < l.keyframe.Count; j++ )
                        {
                            Keyframe keyf = l.keyframe[j];
                            if( keyf.time <= video.time && keyf.time > time )
                            {
                                minKeyframe = j;
                                time = keyf.time;
                            }
                        }
                        Keyframe k = l.keyframe[minKeyframe];
                        Vector3 loc = k.loc;
                        Vector2 scale = k.scale;
                        float r = k.r, g = k.g, b = k.b, a = k.a;
                        float angle = k.angle;
                        bool tween = k.tween;

                        if( minKeyframe < l.keyframe.Count - 1 )
                        {
                            Keyframe k2 = l.keyframe[minKeyframe + 1];
                            // E.g. k at 2 s, k2 at 4 s and video.time 3 s give t = 0.5.
                            float t = ( video.time - k.time ) / ( k2.time - k.time );

                            loc = k.loc + ( k2.loc - k.loc ) * t;
                            angle = k.angle + ( k2.angle - k.angle ) * t;
                        }

                        if( smooth )
                        {
                            float ft = frameTime;
                            if( ft > 1.0f / 60.0f )
                                ft = 1.0f / 60.0f;

                            // A rotSpeed below 1 also adds the caller's delta to the target and
                            // halves the easing rate; otherwise ft = 1/60 moves the camera 2/60 of
                            // the gap per call.
                            if( rotSpeed < 1.0f )
                            {
                                loc += new Vector3( delta.X, delta.Y, delta.Z );
                                location += ( loc - location ) * ft;
                            }
                            else
                            {
                                location += ( loc - location ) * ft * 2;
                            }

                            float currentRotation = angle - rotation;
                            while( currentRotation > 3.14f )
                                currentRotation -= 3.14f;
                            while( currentRotation < -3.14f )
                                currentRotation += 3.14f;
                            if( rotSpeed < 1.0f )
                            {
                                currentRotation += delta.W;
                            }

                            // Capped at 1 so rotation cannot overshoot the target; ft = 1/60 and
                            // rotSpeed 1 close about 0.17 of the gap.
                            float f = ft * 10.0f * rotSpeed;
                            if( f > 1 )
                                f = 1;
                            rotation += currentRotation * f;
                        }
                        else
                        {
                            location = loc;
                            rotation = angle;
                        }
                        break;
                    }
                }
            }
        }
    }
}
