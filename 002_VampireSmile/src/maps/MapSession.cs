/*
 * Holds a Map given at construction; Update does nothing.
 */
namespace IxdaRo.maps
{
    class MapSession
    {
        Map map;

        public MapSession(Map map)
        {
            this.map = map;
        }

        public void Update()
        {
            
        }
    }
}
