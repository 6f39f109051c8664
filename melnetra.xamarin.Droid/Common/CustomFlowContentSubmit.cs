/*
 * Builds an approve-or-reject panel for one flow item and turns the user's choice, plus the typed
 * comment, into a FormSubmitModel. The constructor inflates the layout into the view itself and
 * finds the two icons, their wrapper layouts and the comment box. For an open item it wires the
 * wrappers to flip isApprove. For a submitted item it shows the stored operation and comment
 * read-only instead. GetFormSubmitModel reads isApprove and the comment text when it is called, so
 * it reflects the user's last choice.
 */
using System;
using Android.App;
using Android.Content;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using melnetra.xamarin.Domains.Models;
using melnetra.xamarin.ViewModels;

namespace melnetra.xamarin.Droid.Common
{

    public class CustomFlowContentSubmit : RelativeLayout
    {
        private ImageView btnAgree;
        private ImageView btnReject;
        private EditText editText;
        /// <summary>
        /// Choice handed to GetFormSubmitModel; set true in the constructor and changed only by the
        /// two click handlers.
        /// </summary>
        private bool isApprove;
        private FlowContentInfo flowContentInfo;
        private RelativeLayout myBtnAgree;
        private RelativeLayout myBtnReject;
        private Activity context;
        /// <summary>
        /// Operation code compared with opration for a submitted item; a match shows the reject
        /// icon, any other value leaves agree shown.
        /// </summary>
        private string reject = "1";

        public CustomFlowContentSubmit(Activity context, FlowContentInfo flowContentInfo,
                                       bool isSubmited, string opration, string command) : base(context)
        {
            this.context = context;
            isApprove = true;

            var inflater = (LayoutInflater)context.GetSystemService(Context.LayoutInflaterService);
            // Passing this as root attaches the layout's children to this view, which the
            // FindViewById calls below rely on.
            inflater.Inflate(Resource.Layout.FlowContentSubmit, this);

            btnAgree = FindViewById<ImageView>(Resource.Id.btn_agree);
            btnReject = FindViewById<ImageView>(Resource.Id.btn_reject);
            myBtnAgree = FindViewById<RelativeLayout>(Resource.Id.myBtnAgree);
            myBtnReject = FindViewById<RelativeLayout>(Resource.Id.myBtnReject);
            editText = FindViewById<EditText>(Resource.Id.edit_content);
            this.flowContentInfo = flowContentInfo;

            SetAgree();

            if (!isSubmited)
            {
                // The handlers sit on the wrapper layouts rather than the icons, and each sets
                // isApprove before redrawing the icons.
                myBtnAgree.Click += (object sender, EventArgs e) =>
                {
                    isApprove = true;
                    SetAgree();
                };

                myBtnReject.Click += (object sender, EventArgs e) =>
                {
                    isApprove = false;
                    SetReject();
                };
            }
            else
            {
                SetAgree();

                if (opration == reject)
                {
                    SetReject();
                }

                // Read-only mode shows the saved comment and clears the hint, which would
                // otherwise appear whenever the comment is empty.
                editText.Enabled = false;
                editText.Text = command;
                editText.Hint = string.Empty;
            }
        }

        public FormSubmitModel GetFormSubmitModel()
        {
            var formSubmitViewModel = new FormSubmitViewModel();
            return formSubmitViewModel.GetFormSubmitModel(Util.Account, Util.AuthToken, flowContentInfo, isApprove, editText.Text);
        }

        private void SetAgree()
        {
            // The two icons always swap drawables, so exactly one of them shows as selected.
            btnAgree.SetBackgroundResource(Resource.Drawable.icon_selected);
            btnReject.SetBackgroundResource(Resource.Drawable.icon_unselected);
        }

        private void SetReject()
        {
            btnAgree.SetBackgroundResource(Resource.Drawable.icon_unselected);
            btnReject.SetBackgroundResource(Resource.Drawable.icon_selected);
        }
    }
}
