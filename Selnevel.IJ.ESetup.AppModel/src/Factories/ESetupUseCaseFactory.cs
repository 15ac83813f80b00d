namespace Selnevel.IJ.ESetup.AppModel.Factories
{
    using System;
    using System.Collections.Generic;
    using Selnevel.IJ.Common.AppModel.Factories;
    using Selnevel.IJ.Common.Core.Storage;

    /// <summary>
    /// ClassName：UseCaseやサービスを生成するファクトリ
    /// </summary>
    /// <remarks>各画面クラスからアクセスされる機能を提供する.</remarks>
    public class ESetupUseCaseFactory : AppUseCaseFactory
    {
        /// <summary>
        /// 初期化コンストラクタ
        /// </summary>
        /// <remarks>どのメソッドでもプロパティを初期化する必要があるものはここで初期化する</remarks>
        /// <param name="useCaseTypeDictionary">ESetup.AppModelの遷移順に並んだ Key:UC Value:ESP.UC 辞書</param>
        /// <param name="useCaseServiceTypeDictionary">ESetup.AppModelの遷移順に並んだ Key:UC Value:Servie 辞書</param>
        /// <param name="serviceDllWrapperTypeDictionary">Key、ValueともにIoC.Setup.Coreで定義するサービスの辞書</param>
        /// <param name="dllWrapperArgsDictionary">Key、valueともにIoC、MasterSetupで定義するクラスの辞書</param>
        public ESetupUseCaseFactory(
            IReadOnlyDictionary<Type, Type> useCaseTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> useCaseServiceTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<Type>> serviceDllWrapperTypeDictionary,
            IReadOnlyDictionary<Type, IEnumerable<object>> dllWrapperArgsDictionary)
            : base(useCaseTypeDictionary, useCaseServiceTypeDictionary, serviceDllWrapperTypeDictionary, dllWrapperArgsDictionary)
        {
        }

        /// <summary>
        /// MasterSetupによるIoC破棄処理
        /// </summary>
        public override void Cleanup() 
        {
            // シングルトン破棄
            StorageFactory.Cleanup();

            // 基礎クラス破棄
            base.Cleanup();
        }
    }
}
