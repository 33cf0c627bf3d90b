/*
 * Holds the notice state shown before login. SaveNoticeBeforeLogin orders server notices by
 * weight, wraps them as LocalNotice, and starts coroutines that download each notice's Chinese and
 * English images from the server's Notice folder. It calls back once every awaited notice reports
 * all its textures done. Notices with weight zero are not fetched there; GetNotPopTexture fetches
 * their images separately. isOpenNotice records whether the notice window was already opened and
 * is reset when the app returns to init.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Data;
using UnityEngine;
using Velmelor.Frame;
using Velmelor.Extend;
using Velmelor.Il8n;
using Velmelor.Enum;
using Rycommon;
using Rycommon.Event;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.LocalData;

namespace Implement
{
    public sealed class NoticeData : RyDataBase
    {
        [ThreadStatic]
        private static NoticeData _instance;

        public static NoticeData Instance {
            get {
                return _instance ?? (_instance = new NoticeData());
            }
        }

        private NoticeData() { }

        /// <summary>
        /// A field initializer reads ServerUrl once, when the instance is built, so a later change
        /// to the server URL does not reach this path.
        /// </summary>
        private readonly string NoticeAssetRootPath = RyAppDataModel.ServerUrl + "Notice/";

        public bool isOpenNotice { get; private set; }
        public bool isGetNotPopNotice { get; private set; }


        protected override void RegisterCareEvent()
        {
            this.isOpenNotice = false;
            this.ExWatchEvent(RyEventCode.App_ReturnInit, OnReturnInit);
        }

        protected override void InitData()
        {

        }

        private void OnReturnInit(RyEventData eventData)
        {
            this.isOpenNotice = false;
        }

        /// <summary>
        /// 获取图片
        /// </summary>
        private IEnumerator GetTexture(string path, Action<Texture> onGetTexture, Action onCompleted)
        {
            var url = NoticeAssetRootPath + path;
            var www = new WWW(url);
            yield return www;
            if (www.isDone)
            {
                var tex = www.texture;
                onGetTexture(tex);
            }
            // onCompleted runs after each request, and the callers use it to re-check whether all
            // their textures are done.
            if (onCompleted != null)
                onCompleted();
        }

        /// <summary>
        /// 公告打开过，不再打开
        /// </summary>
        public void OpenedNotice()
        {
            isOpenNotice = true;
        }



        #region 这里开始是 MC 的

        public List<LocalNotice> NoticeList;

        public void SaveNoticeBeforeLogin(List<DtoNotice> notices, Action complete)
        {
            NoticeList = new List<LocalNotice>();

            // 按权重从大到小排序
            notices.Sort((a, b) => {
                if (a.Weight != 0 && b.Weight != 0)
                {
                    return -a.Weight.CompareTo(b.Weight);
                }

                if (a.Weight == 0 && b.Weight == 0)
                    return 0;
                else if (a.Weight == 0)
                {
                    return 1;
                }
                else if (b.Weight == 0)
                {
                    return -1;
                }

                return 0;
            });

            var addList = notices.Where(no => NoticeList.All(nn => nn.notice.NoticeID != no.NoticeID)).ToList();

            addList.ForEach(item => NoticeList.Add(new LocalNotice(item)));


            // If every non-zero-weight notice already counts as done (for example, it has no image
            // name), complete fires synchronously and no download starts.
            if (NoticeList.All(no=> no.notice.Weight == 0 || no.isAllTextureDone)){
                complete();
                return;
            }


            var unDownYet = NoticeList.Where(no => !no.isAllTextureDone && no.notice.Weight != 0).ToList();


            // Each download callback re-checks the whole unDownYet list, so complete fires when
            // the last texture arrives. A notice with both names starts two requests and calls
            // back twice.
            foreach (var item in unDownYet)
            {
                TryGetBothTextureFromLocalNotice(item, () => {
                    if(unDownYet.All(un => un.isAllTextureDone)){
                        complete(); 
                    }
                });
            }


        }


        private void TryGetBothTextureFromLocalNotice(LocalNotice notice, Action onFinish)
        {
            // The Chinese and English downloads run as independent coroutines; either may finish
            // first, and LocalNotice.SaveTexture decides when both are present.
            if (!McUsing.IsNULL_Empty(notice.TextureName_CHN))
                RyAbsFrame.StaticStartCoroutine(GetTexture(notice.TextureName_CHN, (t) =>
                        notice.SaveTexture(t)
                        , onFinish));

            if (!McUsing.IsNULL_Empty(notice.TextureName_ENG))
                RyAbsFrame.StaticStartCoroutine(GetTexture(notice.TextureName_ENG, (t) =>
                        notice.SaveTexture(t, false)
                        , onFinish));
        }

        /// <summary>
        /// 获取不弹窗 的公告的 图片
        /// </summary>
        /// <param name="action"></param>
        public void GetNotPopTexture(Action action)
        {
            // Only weight-zero notices that have an image name are collected, which are the same
            // ones SaveNoticeBeforeLogin leaves out.
            List<LocalNotice> tempList = NoticeList.FindAll(it => it.notice.Weight == 0 && !McUsing.IsNULL_Empty(it.notice.TextureName));

            // With nothing to fetch, the flag is set and action is called at once, and the loop
            // below then has no items.
            if (tempList.Count == 0)
            {
                isGetNotPopNotice = true;
                action();
            }

            foreach (var item in tempList)
            {
                TryGetBothTextureFromLocalNotice(item, () => {
                    if(tempList.All(un => un.isAllTextureDone)){
                        action?.Invoke();
                    }
                });
            }

        }

        #endregion



    }
}
