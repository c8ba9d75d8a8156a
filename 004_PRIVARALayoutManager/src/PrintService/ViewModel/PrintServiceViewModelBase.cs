/*
 * Base for print-service pages that share the ServiceModel passed in at construction. Subclasses
 * reach it through the protected field, and it adds a way to discard that model's DPOF writer.
 */
using BaseLibrary.Common;
using DpofLibrary;
using PRIVARA.LayoutManager.Model;
using System.Collections.Generic;
using System.Windows;

namespace PRIVARA.LayoutManager.PrintService.ViewModel
{
    // サービス印刷ビューモデルベースクラス
    class PrintServiceViewModelBase : PageViewModelBase
    {
        protected ServiceModel model;

        public PrintServiceViewModelBase(ServiceModel model)
        {
            this.model = model;
        }

        /// <summary>
        /// 使用ジョブフォルダを削除
        /// </summary>
        public void ClearWorkingDporWriter()
        {
            // Does nothing when no writer exists. The reference stays set on the model after
            // Remove.
            if (model.DpofWriter != null)
                model.DpofWriter.Remove();
        }
    }
}
