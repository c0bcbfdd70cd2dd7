/*
 * Loads the lists of solvable 2x2 and 3x3 grids at Start through a serializer chosen in the
 * inspector, then hands out a random grid that matches a BoardLevel's size. Each resource name is
 * the base file name followed by the enum member's name. Load errors are only logged, and the
 * lists are left as the loader left them.
 */
using System.Collections.Generic;
using UnityEngine;

namespace FitIt3D
{
    public class BoardDataProvider : Singleton<BoardDataProvider>
    {
        [SerializeField] private SerializerType serializerType;
        [SerializeField] private string saveFileName2x2 = "2x2";
        [SerializeField] private string saveFileName3x3 = "3x3";

        private List<Grid> allSolvable2x2Grids;
        private List<Grid> allSolvable3x3Grids;

        private ISerializeHelper serializeHelper;

        protected virtual void Start()
        {
            serializeHelper = GetSerializeHelper();
            if (serializeHelper == null)
            {
                Debug.LogError("Couldn't find a serialize type.");
                return;
            }
            try
            {
                // Concatenating an enum appends its member name, so with the default names and
                // json this loads "2x2json" and "3x3json".
                serializeHelper.TryResourcesLoad(saveFileName2x2 + serializerType, out allSolvable2x2Grids);
                serializeHelper.TryResourcesLoad(saveFileName3x3 + serializerType, out allSolvable3x3Grids);
            }
            catch (System.NullReferenceException)
            {
                Debug.LogError("Null grids list!!! Check the load progress.");
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }

        private ISerializeHelper GetSerializeHelper()
        {
            switch (serializerType)
            {
                case SerializerType.json:
                    return new JsonCollectionHelper();
                case SerializerType.xml:
                    return new XmlHelper();
                case SerializerType.binary:
                    return new BinaryHelper();
                default:
                    return null;
            }
        }
        /// <summary>
        /// A null level yields null, and sizes other than 2 or 3 throw. The integer Range excludes
        /// its upper bound, so a list of 5 grids gives indexes 0 to 4.
        /// </summary>
        public Grid GetRandomGrid(BoardLevel boardLevel)
        {
            if (boardLevel == null)
            {
                return null;
            }
            else if (boardLevel.GridSize != 2 && boardLevel.GridSize != 3)
            {
                throw new System.ArgumentException("Unsupported grid size, only 2 and 3 are available for now.");
            }

            if (boardLevel.GridSize == 2)
                return allSolvable2x2Grids[UnityEngine.Random.Range(0, allSolvable2x2Grids.Count)];

            if (boardLevel.GridSize == 3)
                return allSolvable3x3Grids[UnityEngine.Random.Range(0, allSolvable3x3Grids.Count)];

            return null;

        }

        private enum SerializerType
        {
            json,
            xml,
            binary
        }
    }
}
