/*
 * Shows game-data download progress on a button. DataUpdate checks connectivity, asking first on
 * mobile data, then shows this view and starts the download through Data.self.updateGame. Each
 * frame, Update prints the percentage and, until a final state is seen, polls the download state.
 * On fail or success the spinner stops and the button is re-enabled, so a click reaches
 * reDownload, which offers a retry or closes the view. CapterPanelTF.isProgressShow is raised when
 * a download starts and cleared again on close.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CapterPanel
{
    public class ShowProgress : MonoBehaviour
    {
        public Button Progress;
        public Text ProgressText;

        private bool IsFirstShow = false;
        private IsDownload state;

        void Awake()
        {
            Progress.GetComponent<Button>().onClick.AddListener(reDownload);
        }

        void Start()
        {

        }

        void OnEnable()
        {
            // Each showing restarts polling with the spinner running, and state is reset so
            // OnDisable can tell whether CheckState saw anything other than unDownload.
            state = IsDownload.unDownload;
            IsFirstShow = true;
            Progress.GetComponentInChildren<DoRotate>().enabled = true;
        }

        void OnDisable()
        {
            if (state != IsDownload.unDownload)
            {
                UiMgr.Self.CapterPanelTF.isProgressShow = false;
            }
        }

        void Update()
        {
            if (Data.self.updateGame.downloadWWW != null)
            {
                // The cast truncates to a whole percent, e.g. progress 0.437 gives 43%.
                ProgressText.text = ((int)((Data.self.updateGame.downloadWWW.progress) * 100)).ToString()
                                + "%";
            }
            if (IsFirstShow)
            {
                CheckState();
            }
        }

        public void DataUpdate()
        {
            // The view is hidden first and is shown again only in the branches that actually start
            // a download.
            this.gameObject.SetActive(false);
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                UiMgr.Self.tipPanel.SetTip("当前没有连接网络，请连接网络后重试！");
                gameObject.SetActive(false);
            }
            else if (Application.internetReachability == NetworkReachability.ReachableViaCarrierDataNetwork)
            {
                UiMgr.Self.secondSurePanel.gameObject.SetActive(true);
                SecondSure.self.setDownloadByCarrierDataNetwork("当前正在使用数据流量，是否继续下载？", delegate() {
                    UiMgr.Self.CapterPanelTF.isProgressShow = true;
                    Progress.enabled = false;
                    this.gameObject.SetActive(true);                    
                    Data.self.updateGame.SetDataUpdate();
                }, delegate() {
                    this.gameObject.SetActive(false);
                });
            }
            else
            {
                UiMgr.Self.CapterPanelTF.isProgressShow = true;
                this.gameObject.SetActive(true);
                Progress.enabled = false;
                Data.self.updateGame.SetDataUpdate();
            }
        }

        public void reDownload()
        {
            // Only a failed download offers a retry dialog; its confirm hides the view and goes
            // back through DataUpdate's network checks, while the other two choices just hide it.
            if (Data.self.updateGame.isDownload == IsDownload.fail)
            {
                UiMgr.Self.tipMessage.showDownLoadTips("游戏下载失败，是否重新下载?",
                delegate()
                {
                    this.gameObject.SetActive(false);
                    DataUpdate();
                },
                delegate()
                {
                    this.gameObject.SetActive(false);
                },
                delegate()
                {
                    this.gameObject.SetActive(false);
                });
            }
            else if (Data.self.updateGame.isDownload == IsDownload.success)
            {
                this.gameObject.SetActive(false);
            }
            UiMgr.Self.CapterPanelTF.isProgressShow = false;
        }
        public void CheckState()
        {
            state = Data.self.updateGame.isDownload;
            // Any state besides unDownload stops the spinner, but only fail and success end
            // polling, so other states are checked again next frame.
            if (state != IsDownload.unDownload)
            {
                Progress.GetComponentInChildren<DoRotate>().enabled = false;
            }
            switch (state)
            {
                case IsDownload.fail:
                    ProgressText.text = "下载\n失败";
                    Progress.enabled = true;
                    IsFirstShow = false;
                    break;
                case IsDownload.success: ProgressText.text = "下载\n成功"; Progress.enabled = true; IsFirstShow = false;
                    break;
                default: break;
            }
        }
    }
}
