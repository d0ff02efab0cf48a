/*
 * Builds the fixed set of six footer button settings that FooterButton falls back on when its
 * configured image cannot be fetched. The constructor calls the six builder methods in ascending
 * order and stores the results in DefaultInfomation, so the entry for Order n sits at index n - 1.
 * Each FooterButton creates its own instance. When its remote image check fails, it reads
 * DefaultInfomation[Order - 1].FooterButtonImage.ImageFileName as the fallback image name.
 */
using System.Collections.Generic;
using Domain.BL.Footer;
using Core.EnumClass;
namespace Xf.Controls.Footer
{
	internal class DefaultFooterButton
	{
		/// <summary>
		/// The default infomation.
		/// </summary>
		public List<FooterButtonSetting> DefaultInfomation { get; set; }

		public DefaultFooterButton()
		{
            List<FooterButtonSetting> buttonList = new List<FooterButtonSetting>();

            // These Add calls must stay in ascending Order, because FooterButton indexes this list
            // with Order - 1. Moving DefaultButton3 ahead of DefaultButton2 would make a button
            // with Order 2 fall back to button 3's image.
            buttonList.Add(DefaultButton1());
            buttonList.Add(DefaultButton2());
            buttonList.Add(DefaultButton3());
            buttonList.Add(DefaultButton4());
            buttonList.Add(DefaultButton5());
            buttonList.Add(DefaultButton6());
            // The list holds exactly six entries, so any Order outside 1 to 6 makes that index
            // lookup throw ArgumentOutOfRangeException.
            DefaultInfomation = buttonList;
		}

        /// <summary>
        /// Button 1 is enabled and carries only a main image. Its active and inactive image names,
        /// Url and CallbackScript are empty strings rather than null, and its action is Back.
        /// </summary>
        private FooterButtonSetting DefaultButton1()
        {
            // The main image name is non-empty, so SetFooterButton and SetDefaultFooterButton go
            // on to load an image and register the tap handler instead of returning early.
            return new FooterButtonSetting()
            {
                Order = 1,
                Enabled = true,
                FooterButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_back.png",
                    LastModify = "2015 - 01 - 01 00:00:00"

                },
                FooterActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "",
                    LastModify = ""
                },
                FooterInActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "",
                    LastModify = ""
                },
                FooterButtonAction = new ButtonAction()
                {
                    ActionType = FooterButtonActionType.Back,
                    Url = "",
                    CallbackScript = ""
                }
            };
        }

        /// <summary>
        /// Buttons 2 to 5 share one pattern: Enabled is false, the main and inactive images name
        /// the same file, and the active image names a different one. Each action is UrlLink with a
        /// relative Url. Because Enabled is false, FooterButton.OnTap returns before animating or
        /// raising Tap.
        /// </summary>
        private FooterButtonSetting DefaultButton2()
        {
            return new FooterButtonSetting()
            {
                Order = 2,
                Enabled = false,
                FooterButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_mypage_g.png",
                    LastModify = "2015 - 01 - 01 00:00:00"

                },
                FooterActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_mypage.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterInActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_mypage_g.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterButtonAction = new ButtonAction()
                {
                    ActionType = FooterButtonActionType.UrlLink,
                    Url = "mypage/top",
                    CallbackScript = ""
                }
            };
        }

        private FooterButtonSetting DefaultButton3()
        {
            return new FooterButtonSetting()
            {
                Order = 3,
                Enabled = false,
                FooterButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_room_g.png",
                    LastModify = "2015 - 01 - 01 00:00:00"

                },
                FooterActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_room.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterInActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_room_g.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterButtonAction = new ButtonAction()
                {
                    ActionType = FooterButtonActionType.UrlLink,
                    Url = "mypage/top",
                    CallbackScript = ""
                }
            };
        }

        /// <summary>
        /// Same layout as DefaultButton2, with only Order and the file names changed. Order must
        /// stay 4 to match this entry's position in the list.
        /// </summary>
        private FooterButtonSetting DefaultButton4()
        {
            return new FooterButtonSetting()
            {
                Order = 4,
                Enabled = false,
                FooterButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_closet_g.png",
                    LastModify = "2015 - 01 - 01 00:00:00"

                },
                FooterActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_closet.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterInActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_closet_g.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterButtonAction = new ButtonAction()
                {
                    ActionType = FooterButtonActionType.UrlLink,
                    Url = "mypage/top",
                    CallbackScript = ""
                }
            };
        }

        private FooterButtonSetting DefaultButton5()
        {
            return new FooterButtonSetting()
            {
                Order = 5,
                Enabled = false,
                FooterButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_shop_g.png",
                    LastModify = "2015 - 01 - 01 00:00:00"

                },
                FooterActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_shop.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterInActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_shop_g.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterButtonAction = new ButtonAction()
                {
                    ActionType = FooterButtonActionType.UrlLink,
                    Url = "mypage/top",
                    CallbackScript = ""
                }
            };
        }

        /// <summary>
        /// Unlike buttons 2 to 5, button 6 is enabled and uses the same file for its main and
        /// active images, with a different file for the inactive one. Its NavigateSupport action
        /// has an empty Url.
        /// </summary>
        private FooterButtonSetting DefaultButton6()
        {
            return new FooterButtonSetting()
            {
                Order = 6,
                Enabled = true,
                FooterButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_menu.png",
                    LastModify = "2015 - 01 - 01 00:00:00"

                },
                FooterActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_menu.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterInActiveButtonImage = new ButtonImage()
                {
                    ImageFileName = "footer_menu_g.png",
                    LastModify = "2015 - 01 - 01 00:00:00"
                },
                FooterButtonAction = new ButtonAction()
                {
                    ActionType = FooterButtonActionType.NavigateSupport,
                    Url = "",
                    CallbackScript = ""
                }
            };
        }
	}
}
