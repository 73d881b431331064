// The gallery: each girl's photos ({girl}Photo{n}), lit when earned and dark otherwise; an earned
// photo opens enlarged over the others until closed; the way back to the map.
using UnityEngine;
using UnityEngine.UI;

public static class GalleryScene
{
    public static void Build()
    {
        var canvas = Make.Obj("Canvas");
        var container = Make.Add<PhotosContainerControl>("Photos", canvas);
        // The enlarged photo is a separate image on the canvas. Its close button calls the
        // control's ClosSelectedImage.
        var selected = Make.Image("SelectedPhoto", canvas).gameObject.AddComponent<PhotoSelectedControl>();
        selected.closeImage = Make.Button("CloseButton", selected.gameObject, selected.ClosSelectedImage, "CloseButton").gameObject;
        // These two sounds are shared by all six photos.
        var available = Make.ButtonSound("AvailableSound", canvas);
        var unavailable = Make.ButtonSound("UnavailableSound", canvas);
        string[] girls = { "Lilith", "Roulette" };
        container.allPhotos = new PhotoControl[6];
        for (int i = 0; i < 6; i++)
        {
            // i / 3 picks the girl and i % 3 + 1 the photo. For example, i = 4 gives Roulette and
            // photo 2, so the object and its sprite are both named RoulettePhoto2.
            string name = girls[i / 3] + "Photo" + (i % 3 + 1);
            var button = Make.Button(name, container.gameObject, null, name);
            var photo = button.gameObject.AddComponent<PhotoControl>();
            // The click only calls the photo's PlaySound. The photo keeps its image, both sounds
            // and the enlarged view for its own use.
            button.onClick.AddListener(photo.PlaySound);
            photo.characterNamePhoto = girls[i / 3];
            photo.numbOfPhoto = i % 3 + 1;
            photo.imageTmp = button.GetComponent<Image>();
            photo.availableSound = available;
            photo.unavailableSOund = unavailable;
            photo.selectedGirlContainer = selected;
            container.allPhotos[i] = photo;
        }
        // The loader is made here only for the back button, which shows its loading canvas.
        Make.Button("BackButton", canvas, Make.Loader("LoadMap", canvas, "Map").ActivateLoadingCanvas, "BackButton");
    }
}
