/*
 * Keeps a perspective camera whose view and projection matrices are rebuilt whenever the position,
 * the look-at point or either clipping distance is set. Anyone reading viewMatrix or
 * projectionMatrix therefore gets values that match the current settings.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace Soviet
{
    public class Camera
    {
        /// <summary>
        /// This is fixed at construction and has no setter, so a later change of window shape
        /// leaves the projection's aspect as it was.
        /// </summary>
        private float aspectRatio;

        private float pMinClippingDistance;
        private float pMaxClippingDistance;
        private Vector3 pLookAt;
        private Vector3 pPosition;

        public float minClippingDistance
        {
            get { return pMinClippingDistance; }
            set { pMinClippingDistance = value; calcMatrixes(); }
        }
        public float maxClippingDistance
        {
            get { return pMaxClippingDistance; }
            set { pMaxClippingDistance = value; calcMatrixes(); }
        }
        public Vector3 lookAt
        {
            get { return pLookAt; }
            set { pLookAt = value; calcMatrixes(); }
        }
        public Vector3 position
        {
            get { return pPosition; }
            set { pPosition = value; calcMatrixes(); }
        }

        public Matrix projectionMatrix { get; private set; }
        public Matrix viewMatrix { get; private set; }

        public Camera(Vector3 position, Vector3 lookAt, float aspectRatio)
        {
            this.pPosition = position;
            this.pLookAt = lookAt;
            this.aspectRatio = aspectRatio;

            // Both defaults are set before the first calcMatrixes call, so the projection built in
            // the constructor already uses a near plane of 1 and a far plane of 10000.
            pMaxClippingDistance = 10000.0f;
            pMinClippingDistance = 1.0f;

            calcMatrixes();
        }

        private void calcMatrixes()
        {
            // Vector3.Up is a fixed up direction, and the 45-degree vertical field of view below
            // is fixed too.
            viewMatrix = Matrix.CreateLookAt(pPosition, pLookAt, Vector3.Up);
            projectionMatrix = Matrix.CreatePerspectiveFieldOfView(MathHelper.ToRadians(45.0f), aspectRatio, pMinClippingDistance, pMaxClippingDistance);
        }
    }
}
