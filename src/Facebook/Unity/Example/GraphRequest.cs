using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using Facebook.Unity.Canvas;


using UnityEngine;
using UnityEngine.UI;


namespace Facebook.Unity.Example
{
    internal class GraphRequest : MenuBase
    {
        private string apiQuery;

        private Texture2D profilePic;

        protected override void GetGui()
        {
            this.GroupButton(delegate
            {
                this.apiQuery = this.TextField("Query", this.apiQuery);
                if (this.Button("Call Graph API"))
                {
                    FB.API(this.apiQuery, HttpMethod.GET, this.HandleResult);
                }
            });

            if (this.Button("Get Profile Photo"))
            {
                FB.API("/me/picture", HttpMethod.GET, this.ProfilePhotoCallback);
            }

            this.profilePic = this.ImageField("Profile Pic", this.profilePic);
            this.PushScreenshotButton("Screenshot");
        }

        /// <summary>
        /// On error the response texture is cleared so an earlier picture is not shown beside the
        /// error text, while profilePic keeps its previous value.
        /// </summary>
        private void ProfilePhotoCallback(IGraphResult result)
        {
            if (result.Error != null)
            {
                this.lastResponseTexture = null;
                this.lastResponse = "Profile Photo Error\n" + result.Error;
                return;
            }

            this.profilePic = result.Texture;

            this.lastResponse = "Profile Photo Result\n" + result.RawResult;
            this.lastResponseTexture = this.profilePic;
        }

        /// <summary>
        /// Coroutine: the end-of-frame wait only works when this is run through StartCoroutine.
        /// </summary>
        private IEnumerator TakeScreenshot()
        {
            // Wait for the end of the frame, so that we don't create a screenshot while the UI
            // is in the middle of a render
            yield return new WaitForEndOfFrame();

            // Create a texture the size of the screen, RGB24 format
            int width = Screen.width;
            int height = Screen.height;
            // RGB24 drops alpha, so the PNG has no transparency. The final false turns off
            // mipmaps.
            var tex = new Texture2D(width, height, TextureFormat.RGB24, false);

            // Read screen contents into the texture
            tex.ReadPixels(new Rect(0, 0, width, height), 0, 0);
            tex.Apply();

            // Encode texture into PNG
            var bytes = tex.EncodeToPNG();
            Destroy(tex);

            var wwwForm = new WWWForm();
            // Sent as multipart form data under the field name "image".
            wwwForm.AddBinaryData("image", bytes, "fb_share.png");

            // Upload to Facebook
            FB.API("me/photos", HttpMethod.POST, this.HandleResult, wwwForm);
        }
    }
}
