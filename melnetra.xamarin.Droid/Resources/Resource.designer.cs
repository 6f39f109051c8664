// Written by hand in the shape that Xamarin generates from Resources/: no Android platform jar is to
// be had here for aapt. One field for every resource file or @+id.
[assembly: global::Android.Runtime.ResourceDesignerAttribute("melnetra.xamarin.Droid.Resource", IsApplication=true)]

namespace melnetra.xamarin.Droid
{
	public partial class Resource
	{
		public partial class Drawable
		{
			public const int ic_ani = 0x7f080000;
			public const int ic_setting = 0x7f080001;
			public const int icon_selected = 0x7f080002;
			public const int icon_unselected = 0x7f080003;
			public const int r5 = 0x7f080004;
			public const int s01 = 0x7f080005;
			public const int s02 = 0x7f080006;
			public const int s04b = 0x7f080007;
			public const int s05 = 0x7f080008;
			public const int s06b = 0x7f080009;
			public const int s08 = 0x7f08000a;
		}

		public partial class Id
		{
			public const int zensarix = 0x7f0a0000;
			public const int tvAccount = 0x7f0a0001;
			public const int txtAcc = 0x7f0a0002;
			public const int tvPwd = 0x7f0a0003;
			public const int txtPwd = 0x7f0a0004;
			public const int tvLang = 0x7f0a0005;
			public const int btnLang = 0x7f0a0006;
			public const int chkRemember = 0x7f0a0007;
			public const int btnLogin = 0x7f0a0008;
			public const int forgot_pwd = 0x7f0a0009;
			public const int change_pwd = 0x7f0a000a;
			public const int btnPrev = 0x7f0a000b;
			public const int txtPage = 0x7f0a000c;
			public const int btnNext = 0x7f0a000d;
			public const int flowContentLayout = 0x7f0a000e;
			public const int flowProgressLayout = 0x7f0a000f;
			public const int txtNoData = 0x7f0a0010;
			public const int flowSubmitLayout = 0x7f0a0011;
			public const int btnSubmit = 0x7f0a0012;
			public const int flowDetailLayout = 0x7f0a0013;
			public const int myBtnAgree = 0x7f0a0014;
			public const int btn_agree = 0x7f0a0015;
			public const int myBtnReject = 0x7f0a0016;
			public const int btn_reject = 0x7f0a0017;
			public const int edit_content = 0x7f0a0018;
			public const int manager = 0x7f0a0019;
			public const int manager_content = 0x7f0a001a;
			public const int manager_name = 0x7f0a001b;
			public const int manager_value = 0x7f0a001c;
			public const int sign_content = 0x7f0a001d;
			public const int sign_name = 0x7f0a001e;
			public const int sign_value = 0x7f0a001f;
			public const int date_content = 0x7f0a0020;
			public const int date_name = 0x7f0a0021;
			public const int date_value = 0x7f0a0022;
			public const int customFlowContentConponentLayout = 0x7f0a0023;
			public const int customFlowContentConponentKeyText = 0x7f0a0024;
			public const int customFlowContentConponentValueText = 0x7f0a0025;
			public const int customFlowContentConponentDetailImg = 0x7f0a0026;
			public const int customFlowContentDetails_Layout = 0x7f0a0027;
			public const int customFlowContentDetails_Name = 0x7f0a0028;
			public const int customFlowContentDetails_Value = 0x7f0a0029;
			public const int tabs = 0x7f0a002a;
			public const int viewpager = 0x7f0a002b;
			public const int gridView = 0x7f0a002c;
			public const int listView = 0x7f0a002d;
			public const int imgMenuIconImportant = 0x7f0a002e;
			public const int lblMenuTitleImportant = 0x7f0a002f;
			public const int msgBadge = 0x7f0a0030;
			public const int imgMenuIcon = 0x7f0a0031;
			public const int lblMenuTitle = 0x7f0a0032;
			public const int msgBadgeOther = 0x7f0a0033;
			public const int txt_item_flowname = 0x7f0a0034;
			public const int txt_item_flowsender = 0x7f0a0035;
			public const int txt_item_flowdatetime = 0x7f0a0036;
			public const int txt_item_priority = 0x7f0a0037;
		}

		public partial class Layout
		{
			public const int Activity_Login = 0x7f0c0000;
			public const int FlowContent = 0x7f0c0001;
			public const int FlowContentDetail = 0x7f0c0002;
			public const int FlowContentSubmit = 0x7f0c0003;
			public const int FlowSubmitProgress = 0x7f0c0004;
			public const int Layout_Common_Custom_FlowContent_Conponent = 0x7f0c0005;
			public const int Layout_Common_Custom_FlowContent_Details = 0x7f0c0006;
			public const int Menu = 0x7f0c0007;
			public const int fragment_other = 0x7f0c0008;
			public const int fragment_people = 0x7f0c0009;
			public const int item_grid_view = 0x7f0c000a;
			public const int item_grid_view_other = 0x7f0c000b;
			public const int layout_pending_flow = 0x7f0c000c;
		}

		public partial class Mipmap
		{
			public const int icon = 0x7f0d0000;
			// Xamarin keeps a file's case in its field: Icon and icon name the same file.
			public const int Icon = 0x7f0d0000;
		}

		public partial class String
		{
			public const int app_name = 0x7f100000;
			public const int type = 0x7f100001;
			public const int encryptFlag = 0x7f100002;
			public const int encryptEn = 0x7f100003;
			public const int Key = 0x7f100004;
			public const int IV = 0x7f100005;
			public const int lblSenderName = 0x7f100006;
			public const int lblFinalSendDT = 0x7f100007;
			public const int FlowDetailTag = 0x7f100008;
			public const int FlowContentDetails = 0x7f100009;
			public const int N_title_append = 0x7f10000a;
			public const int O_btn_org1 = 0x7f10000b;
			public const int O_btn_org2 = 0x7f10000c;
			public const int O_btn_org3 = 0x7f10000d;
			public const int O_btn_org4 = 0x7f10000e;
			public const int O_btn_org5 = 0x7f10000f;
			public const int O_btn_org6 = 0x7f100010;
			public const int O_btn_org7 = 0x7f100011;
			public const int TYGmessage = 0x7f100012;
			public const int aa = 0x7f100013;
			public const int ay = 0x7f100014;
			public const int bank = 0x7f100015;
		}

		public partial class Style
		{
			public const int MyTheme = 0x7f110000;
		}
	}
}
