using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Linq.Expressions;

using Ixriren.Framework.Linq.Expressions;

namespace Ixriren.Framework.Linq
{
    /// <summary>
    /// Ajout d'extension à Linq, pour faire des requêtes plus expressif.
    /// Ces méthodes sont appelables sur des objets de type IQueryable.
    /// </summary>
    public static class QueryableExtension
    {
        /// <summary>
        /// Génère une expression globale comportant l'intégralité des prédicats passés en paramètre, fusionnés selon le délégué spécifié. 
        /// Ce délégué indique comment deux prédicats doivent être chainés logiquement par défaut le And est utilisé et le Or a la 
        /// différence de base.
        /// </summary>
        /// <typeparam name="T">Type du prédicat.</typeparam>
        /// <param name="that">Requête.</param>
        /// <param name="predicates">Liste des prédicats.</param>
        /// <param name="merge">Délégué permettant de fusionner les prédicats.</param>
        /// <returns>Expression globale de la requête.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Nécessaire. Linq Extension")]
        internal static IQueryable<T> Where<T>(this IQueryable<T> that, IEnumerable<Expression<Func<T, bool>>> predicates, Func<Expression, Expression, Expression> merge)
        {
            Check.ArgumentNotNull(that, "that");
            Check.ArgumentNotNull(predicates, "predicates");
            Check.ArgumentNotNull(merge, "merge");

            // An empty predicate list has no neutral element to start from, so it raises a
            // CbpException instead of returning the query unfiltered.
            if (!predicates.Any())
            {
                throw new CbpException(CbpExceptionID.IQUERYABLE_PREDICATES_SOULD_NOT_BE_EMPTY, "IQueryable.Where");
            }

            // The first predicate seeds the fold and each later one is composed onto it, so three
            // predicates p1, p2, p3 become merge(merge(p1, p2), p3).
            Expression<Func<T, bool>> result = predicates.First();

            foreach (Expression<Func<T, bool>> item in predicates.Skip(1))
            {
                // Compose is given merge, so this one loop serves both AND and OR depending on the
                // delegate passed in.
                result = result.Compose(item, merge);
            }

            return that.Where(result);
        }

        /// <summary>
        /// Applique à toutes les données contenues dans la séquence, l'expression spécifiée. 
        /// Ces prédicats sont fusionnés en suivant le délégué spécifié. 
        /// Ce délégué indique comment deux prédicats doivent être chainés logiquement, par défaut le And est utilisé.
        /// </summary>
        /// <typeparam name="T">Type du prédicat.</typeparam>
        /// <typeparam name="TData">Type des données de la séquence.</typeparam>
        /// <param name="that">IQueryable.</param>
        /// <param name="data">Données de la séquence.</param>
        /// <param name="predicate">Expression contenant deux paramètres ; le prédicat et les données.</param>
        /// <param name="merge">Délégué permettant de fusionner les prédicats.</param>
        /// <returns>Expression globale de la requête.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Nécessaire. Linq Extension")]
        internal static IQueryable<T> Where<T, TData>(this IQueryable<T> that, IEnumerable<TData> data, Expression<Func<T, TData, bool>> predicate, Func<Expression, Expression, Expression> merge)
        {
            Check.ArgumentNotNull(that, "that");
            Check.ArgumentNotNull(predicate, "predicate");
            Check.ArgumentNotNull(data, "data");
            Check.ArgumentNotNull(merge, "merge");

            // An empty data sequence would leave no seed expression to fold onto, so it raises a
            // CbpException rather than filtering by nothing.
            if (!data.Any())
            {
                throw new CbpException(CbpExceptionID.IQUERYABLE_DATA_SOULD_NOT_BE_EMPTY, "IQueryable.Where");
            }

            // The predicate is expected to take the item first and the datum second; swapping them
            // would make the constant replace the wrong parameter.
            var predicateParameter = predicate.Parameters.First();
            var dataParameter = predicate.Parameters.Last();

            // Each datum is inlined as a constant in place of the second parameter, giving a
            // single-parameter predicate over T. For data {1, 2} and (x, d) => x.Id == d this
            // yields x.Id == 1 merged with x.Id == 2.
            Expression<Func<T, bool>> result = Expression.Lambda<Func<T, bool>>(
                predicate.Body.ReplaceParameter(dataParameter, Expression.Constant(data.First())),
                predicateParameter);

            // The data sequence is enumerated several times (Any, First, Skip), so a lazy sequence
            // is evaluated again on each pass.
            foreach (TData item in data.Skip(1))
            {
                // Every copy of the predicate keeps the same predicateParameter, so the composed
                // lambda still binds a single T parameter.
                result = result.Compose(
                    Expression.Lambda<Func<T, bool>>(
                        predicate
                        .Body
                        .ReplaceParameter(dataParameter, Expression.Constant(item)),
                        predicateParameter),
                    merge);
            }

            return that.Where(result);
        }

        /// <summary>
        /// Crée une expression globale contenant tous les prédicats en opérateur AND.
        /// </summary>
        /// <typeparam name="T">Type du prédicat.</typeparam>
        /// <param name="that">Requête.</param>
        /// <param name="predicates">Liste des prédicats.</param>
        /// <returns>Expression globale.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Nécessaire. Linq Extension")]
        public static IQueryable<T> WhereAll<T>(this IQueryable<T> that, IEnumerable<Expression<Func<T, bool>>> predicates)
        {
            // AndAlso keeps only items that satisfy every predicate in the list.
            return that.Where(predicates, Expression.AndAlso);
        }

        /// <summary>
        /// Applique à toutes les données contenues dans la séquence, l'expression spécifiée. Ces prédicats sont fusionnés en AND.
        /// </summary>
        /// <typeparam name="T">Type du prédicat.</typeparam>
        /// <typeparam name="TData">Type des données de la séquence.</typeparam>
        /// <param name="that">IQueryable.</param>
        /// <param name="data">Données de la séquence.</param>
        /// <param name="predicate">Expression contenant deux paramètres ; le prédicat et les données.</param>
        /// <returns>Expression globale de la requête.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Nécessaire. Linq Extension")]
        public static IQueryable<T> WhereAll<T, TData>(this IQueryable<T> that, IEnumerable<TData> data, Expression<Func<T, TData, bool>> predicate)
        {
            // AndAlso keeps only items that satisfy the predicate for every value in data.
            return that.Where(data, predicate, Expression.AndAlso);
        }

        /// <summary>
        /// Crée une expression globale contenant tous les prédicats en opérateur OR.
        /// </summary>
        /// <typeparam name="T">Type du prédicat.</typeparam>
        /// <param name="that">Requête.</param>
        /// <param name="predicates">Liste des prédicats.</param>
        /// <returns>Expression globale.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Nécessaire. Linq Extension")]
        public static IQueryable<T> WhereAny<T>(this IQueryable<T> that, IEnumerable<Expression<Func<T, bool>>> predicates)
        {
            // OrElse keeps items that satisfy at least one predicate in the list.
            return that.Where(predicates, Expression.OrElse);
        }

        /// <summary>
        /// Applique à toutes les données contenues dans la séquence, l'expression spécifiée. Ces prédicats sont fusionnés en OR.
        /// </summary>
        /// <typeparam name="T">Type du prédicat.</typeparam>
        /// <typeparam name="TData">Type des données de la séquence.</typeparam>
        /// <param name="that">IQueryable.</param>
        /// <param name="data">Données de la séquence.</param>
        /// <param name="predicate">Expression contenant deux paramètres ; le prédicat et les données.</param>
        /// <returns>Expression globale de la requête.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Nécessaire. Linq Extension")]
        public static IQueryable<T> WhereAny<T, TData>(
            this IQueryable<T> that,
            IEnumerable<TData> data,
            Expression<Func<T, TData, bool>> predicate)
        {
            // OrElse keeps items that satisfy the predicate for at least one value in data, which
            // amounts to an IN test built from explicit comparisons.
            return that.Where(data, predicate, Expression.OrElse);
        }

        /// <summary>
        /// Filtre une requête dont le champs de type liste d'éléments doit contenir au moins un élément de cette liste.
        /// </summary>
        /// <typeparam name="T">Type de l'expression de la requête.</typeparam>
        /// <typeparam name="TData">Type des data à comparer.</typeparam>
        /// <param name="that">Queryable</param>
        /// <param name="selector">Selecteur de champ.</param>
        /// <param name="valid">Liste des éléments valides.</param>
        /// <returns>Queryable filtrée.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1011:ConsiderPassingBaseTypesAsParameters",
            Justification = "Il y a bien 2 mots Where et In")]
        [SuppressMessage("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures", Justification = "Nécessaire. Linq Extension")]
        [SuppressMessage("Microsoft.Naming", "CA1702:CompoundWordsShouldBeCasedCorrectly", MessageId = "WhereIn")]
        public static IQueryable<T> WhereIn<T, TData>(
            this IQueryable<T> that,
            Expression<Func<T, TData>> selector,
            IEnumerable<TData> valid)
        {
            Check.ArgumentNotNull(selector, "selector");

            // The lambda captures valid itself, so the list is read when the query is evaluated,
            // not when this method is called.
            Expression<Func<T, TData, bool>> firstExpression = (t, d) => valid.Contains(d);

            // The selector body replaces d, so the filter becomes item =>
            // valid.Contains(selector(item)), expressed over the selector's own parameter.
            Expression<Func<T, bool>> secondExpression = Expression.Lambda<Func<T, bool>>(
                firstExpression.Body.ReplaceParameter(firstExpression.Parameters.Last(), selector.Body),
                selector.Parameters.First());

            return that.Where(secondExpression);
        }

        /// <summary>
        /// Filtre une requête dont le champs de type liste d'éléments doit contenir au moins un élément de cette liste.
        /// </summary>
        /// <typeparam name="T">Type de l'expression de la requête.</typeparam>
        /// <typeparam name="TData">Type des data à comparer.</typeparam>
        /// <param name="that">Queryable</param>
        /// <param name="selector">Selecteur de champ.</param>
        /// <param name="valid">Liste des éléments valides.</param>
        /// <returns>Queryable filtrée.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1011:ConsiderPassingBaseTypesAsParameters",
            Justification = "Il y a bien 2 mots Where et In")]
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Nécessaire. Linq Extension")]
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1702:CompoundWordsShouldBeCasedCorrectly",
            MessageId = "WhereIn")]
        [SuppressMessage(
            "Microsoft.Naming",
            "CA1702:CompoundWordsShouldBeCasedCorrectly",
            MessageId = "WhereIn")]
        public static IQueryable<T> WhereIn<T, TData>(
            this IQueryable<T> that,
            Expression<Func<T, TData>> selector,
            params TData[] valid)
        {
            // A params call with no values gives an empty array, so this filter matches no item.
            return WhereIn(that, selector, valid.AsEnumerable());
        }

        /// <summary>
        /// Filtre une requête dont le champ ne doit correspondre à aucun élément de cette liste.
        /// </summary>
        /// <typeparam name="T">Type de l'expression de la requête.</typeparam>
        /// <typeparam name="TData">Type des data à comparer.</typeparam>
        /// <param name="that">Queryable</param>
        /// <param name="selector">Selecteur de champ.</param>
        /// <param name="invalid">Liste des éléments invalides.</param>
        /// <returns>Queryable filtrée.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Nécessaire. Linq Extension")]
        [SuppressMessage(
            "Microsoft.Design",
            "CA1011:ConsiderPassingBaseTypesAsParameters",
            Scope = "member",
            Target = "Ixriren.Framework.Linq.QueryableExtension.#WhereNotIn`2(System.Linq.IQueryable`1<!!0>,System.Linq.Expressions.Expression`1<System.Func`2<!!0,!!1>>,System.Collections.Generic.IEnumerable`1<!!1>)",
            Justification = "Nécessaire. Linq Extension")]
        public static IQueryable<T> WhereNotIn<T, TData>(
            this IQueryable<T> that,
            Expression<Func<T, TData>> selector,
            IEnumerable<TData> invalid)
        {
            Check.ArgumentNotNull(selector, "selector");

            // Same construction as WhereIn with a negated Contains, so an empty invalid list keeps
            // every item.
            Expression<Func<T, TData, bool>> firstExpression = (t, d) => !invalid.Contains(d);

            Expression<Func<T, bool>> secondExpression = Expression.Lambda<Func<T, bool>>(
                firstExpression.Body.ReplaceParameter(firstExpression.Parameters.Last(), selector.Body),
                selector.Parameters.First());

            return that.Where(secondExpression);
        }

        /// <summary>
        /// Filtre une requête dont le champ ne doit correspondre à aucun élément de cette liste.
        /// </summary>
        /// <typeparam name="T">Type de l'expression de la requête.</typeparam>
        /// <typeparam name="TData">Type des data à comparer.</typeparam>
        /// <param name="that">Queryable</param>
        /// <param name="selector">Selecteur de champ.</param>
        /// <param name="invalid">Liste des éléments invalides.</param>
        /// <returns>Queryable filtrée.</returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "Nécessaire. Linq Extension")]
        public static IQueryable<T> WhereNotIn<T, TData>(
            this IQueryable<T> that,
            Expression<Func<T, TData>> selector,
            params TData[] invalid)
        {
            // The explicit type arguments make the call resolve to the IEnumerable overload and
            // not back to this params overload.
            return WhereNotIn<T, TData>(that, selector, invalid.AsEnumerable());
        }

        /// <summary>
        /// Représente la première table
        /// </summary>
        /// <typeparam name="TSource">Type de la première table</typeparam>
        /// <typeparam name="TJoined">Type de la deuxième table</typeparam>
        private class SideJoin<TSource, TJoined>
        {
            /// <summary>
            /// Obtient ou défini la source
            /// </summary>
            public TSource Source { get; set; }

            /// <summary>
            /// Obtient ou défini une liste d'objet
            /// </summary>
            public IEnumerable<TJoined> Joined { get; set; }
        }

        /// <summary>
        /// Filtre une requête vers un type de résultat spécifié en projetant une jointure externe complète
        /// sur deux liste d'objet à partir d'une éxpression ainsi qu'une dernière expression permettant d'obtenir le résultat
        /// </summary>
        /// <typeparam name="TSource">Le type des données de la première requête de jointure externe (définit la directive FROM en SQL) </typeparam>
        /// <typeparam name="TSecond">Le type des données de la deuxième requête de jointure externe</typeparam>
        /// <typeparam name="TKey">Le type de la clé primaire sur laquelle on souhaite filtrer et comparer</typeparam>
        /// <typeparam name="TResult">Le type des éléments du résultat de la projection</typeparam>
        /// <param name="source">La première table</param>
        /// <param name="second">La deuxième table</param> 
        /// <param name="sourceKeySelector">Expression contenant un accesseur sur la donnée que représente la clé primaire pour la première table</param>
        /// <param name="secondKeySelector">Expression contenant un accesseur sur la donnée que représente la clé primaire pour la deuxième table</param>
        /// <param name="resultSelector">Expression projetant les résultats obtenus après la jointure externe</param>
        /// <returns>
        /// Les résultats de la jointure externe de gauche, suivis des éléments de la deuxième table sans relation
        /// </returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "C'est une Expression !")]
        public static IQueryable<TResult> FullJoin<TSource, TSecond, TKey, TResult>(
            this IQueryable<TSource> source,
            IQueryable<TSecond> second,
            Expression<Func<TSource, TKey>> sourceKeySelector,
            Expression<Func<TSecond, TKey>> secondKeySelector,
            Expression<Func<TSource, TSecond, TResult>> resultSelector)
        {
            Check.ArgumentNotNull(resultSelector, "resultSelector");

            // The left join gives every matched pair and every unmatched source element once; the
            // elements of second without a match follow, projected with default(TSource) as the
            // left value, so no row is repeated or collapsed.
            var sideJoinParameter = Expression.Parameter(typeof(SideJoin<TSecond, TSource>), "sj");
            var unmatched = Expression.Lambda<Func<SideJoin<TSecond, TSource>, TResult>>(
                resultSelector.Body
                    .ReplaceParameter(resultSelector.Parameters.First(), Expression.Default(typeof(TSource)))
                    .ReplaceParameter(resultSelector.Parameters.Last(), Expression.Property(sideJoinParameter, "Source")),
                sideJoinParameter);
            return
                source
                .LeftJoin(second, sourceKeySelector, secondKeySelector, resultSelector)
                .Concat(
                    second.GroupJoin(source, secondKeySelector, sourceKeySelector, (s, l) => new SideJoin<TSecond, TSource> { Source = s, Joined = l })
                    .Where(g => !g.Joined.Any())
                    .Select(unmatched));
        }

        /// <summary>
        /// Filtre à gauche une requête vers un type de résultat spécifié en projetant une jointure externe du côté gauche (elle défini la directive FROM en SQL)
        /// sur deux liste d'objet à partir d'une éxpression ainsi qu'une dernière expression permettant d'obtenir le résultat
        /// </summary>
        /// <typeparam name="TSource">Le type des données de la première requête de jointure externe (définit la directive FROM en SQL) </typeparam>
        /// <typeparam name="TSecond">Le type des données de la deuxième requête de jointure externe (définit le LEFT JOIN en SQL) </typeparam>
        /// <typeparam name="TKey">Le type de la clé primaire sur laquelle on souhaite filtrer et comparer</typeparam>
        /// <typeparam name="TResult">Le type des éléments du résultat de la projection</typeparam>
        /// <param name="source">La première table</param>
        /// <param name="second">La deuxième table où on souhaite obtenir l'intégralité en plus des enregistrements où il existe une relation avec la premiére</param> 
        /// <param name="sourceKeySelector">Expression contenant un accesseur sur la donnée que représente la clé primaire pour la première table</param>
        /// <param name="secondKeySelector">Expression contenant un accesseur sur la donnée que représente la clé primaire pour la deuxième table</param>
        /// <param name="resultSelector">Expression projetant les résultats obtenus après la jointure externe de gauche</param>
        /// <returns>
        /// Une séquence qui contient l'ensemble des enregistreurs de la première table ainsi que les enregistrements 
        /// pour lesquels il existe une relation avec la deuxième table
        /// </returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1011:ConsiderPassingBaseTypesAsParameters",
            Justification = "Clarification de contrat, évite une erreur de calcul de lambda")]
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "C'est une Expression !")]
        public static IQueryable<TResult> LeftJoin<TSource, TSecond, TKey, TResult>(
            this IQueryable<TSource> source,
            IQueryable<TSecond> second,
            Expression<Func<TSource, TKey>> sourceKeySelector,
            Expression<Func<TSecond, TKey>> secondKeySelector,
            Expression<Func<TSource, TSecond, TResult>> resultSelector)
        {
            // Only resultSelector is checked here; the other arguments go straight to GroupJoin.
            Check.ArgumentNotNull(resultSelector, "resultSelector");

            // The projection's first parameter is the left item and its last is the right item;
            // the two joins depend on this order.
            ParameterExpression rsp0 = resultSelector.Parameters.First();
            ParameterExpression rsp1 = resultSelector.Parameters.Last();

            // SideJoin carries the left item alongside its group, so the projection reads the left
            // value through sj.Source once the group has been flattened.
            var sideJoinParameter = Expression.Parameter(typeof(SideJoin<TSource, TSecond>), "sj");
            var sourceProperty = typeof(SideJoin<TSource, TSecond>).GetProperty("Source");
            // Only the first parameter is rewritten; the right item keeps its original parameter
            // and becomes the second argument of SelectMany's result selector.
            var sideJoinResultSelector = Expression.Lambda<Func<SideJoin<TSource, TSecond>, TSecond, TResult>>(
                resultSelector.Body.ReplaceParameter(rsp0, Expression.MakeMemberAccess(sideJoinParameter, sourceProperty)),
                sideJoinParameter,
                rsp1);

            var sourceParameter = Expression.Parameter(typeof(TSource), "s");
            var joinedParameter = Expression.Parameter(typeof(IEnumerable<TSecond>), "l");

            // GroupJoin followed by SelectMany over DefaultIfEmpty is the LINQ form of a left
            // outer join. A left item with no match produces one row whose right value is
            // default(TSecond), so resultSelector has to handle null there.
            return source
                .GroupJoin(
                second,
                sourceKeySelector,
                secondKeySelector,
                Expression.Lambda<Func<TSource, IEnumerable<TSecond>, SideJoin<TSource, TSecond>>>(
                    Expression.MemberInit(
                        Expression.New(typeof(SideJoin<TSource, TSecond>)),
                        Expression.Bind(typeof(SideJoin<TSource, TSecond>).GetMethod("set_Source", new Type[] { typeof(TSource) }), sourceParameter),
                        Expression.Bind(typeof(SideJoin<TSource, TSecond>).GetMethod("set_Joined", new Type[] { typeof(IEnumerable<TSecond>) }), joinedParameter)),
                    sourceParameter,
                    joinedParameter))
                .SelectMany<SideJoin<TSource, TSecond>, TSecond, TResult>(
                g => g.Joined.DefaultIfEmpty(),
                sideJoinResultSelector);
        }

        /// <summary>
        /// Filtre à droite une requête vers un type de résultat spécifié en projetant une jointure externe du côté droit
        /// sur deux liste d'objet à partir d'une éxpression ainsi qu'une dernière expression permettant d'obtenir le résultat
        /// </summary>
        /// <typeparam name="TSource">Le type des données de la première requête de jointure externe (définit la directive FROM en SQL) </typeparam>
        /// <typeparam name="TSecond">Le type des données de la deuxième requête de jointure externe (définit le RIGHT JOIN en SQL) </typeparam>
        /// <typeparam name="TKey">Le type de la clé primaire sur laquelle on souhaite filtrer et comparer</typeparam>
        /// <typeparam name="TResult">Le type des éléments du résultat de la projection</typeparam>
        /// <param name="source">La première table</param>
        /// <param name="second">La deuxième table où on souhaite obtenir l'intégralité en plus des enregistrements où il existe une relation avec la premiére</param> 
        /// <param name="sourceKeySelector">Expression contenant un accesseur sur la donnée que représente la clé primaire pour la première table</param>
        /// <param name="secondKeySelector">Expression contenant un accesseur sur la donnée que représente la clé primaire pour la deuxième table</param>
        /// <param name="resultSelector">Expression projetant les résultats obtenus après la jointure externe de droite</param>
        /// <returns>
        /// Une séquence qui contient l'ensemble des enregistreurs de la deuxième table ainsi que les enregistrements 
        /// pour lesquels il existe une relation avec la première table
        /// </returns>
        [SuppressMessage(
            "Microsoft.Design",
            "CA1011:ConsiderPassingBaseTypesAsParameters",
            Justification = "Clarification de contrat, évite une erreur de calcul de lambda")]
        [SuppressMessage(
            "Microsoft.Design",
            "CA1006:DoNotNestGenericTypesInMemberSignatures",
            Justification = "C'est une Expression !")]
        public static IQueryable<TResult> RightJoin<TSource, TSecond, TKey, TResult>(
            this IQueryable<TSource> source,
            IQueryable<TSecond> second,
            Expression<Func<TSource, TKey>> sourceKeySelector,
            Expression<Func<TSecond, TKey>> secondKeySelector,
            Expression<Func<TSource, TSecond, TResult>> resultSelector)
        {
            Check.ArgumentNotNull(resultSelector, "resultSelector");

            ParameterExpression rsp0 = resultSelector.Parameters.First();
            ParameterExpression rsp1 = resultSelector.Parameters.Last();

            // This mirrors LeftJoin with the roles swapped: the right-hand item is held in Source,
            // and the left item comes from the group.
            var sideJoinParameter = Expression.Parameter(typeof(SideJoin<TSecond, TSource>), "sj");
            var sourceProperty = typeof(SideJoin<TSecond, TSource>).GetProperty("Source");
            // Here the last parameter is the one rewritten to sj.Source, and rsp0 stays as
            // SelectMany's second argument, so resultSelector still receives (left, right) in its
            // declared order.
            var sideJoinResultSelector = Expression.Lambda<Func<SideJoin<TSecond, TSource>, TSource, TResult>>(
                resultSelector.Body.ReplaceParameter(rsp1, Expression.MakeMemberAccess(sideJoinParameter, sourceProperty)),
                sideJoinParameter,
                rsp0);

            var secondParameter = Expression.Parameter(typeof(TSecond), "s");
            var joinedParameter = Expression.Parameter(typeof(IEnumerable<TSource>), "l");

            // Grouping the second sequence against the source keeps every item of the second
            // sequence. Unmatched ones are projected with default(TSource) as the left value.
            return second
                .GroupJoin(
                source,
                secondKeySelector,
                sourceKeySelector,
                Expression.Lambda<Func<TSecond, IEnumerable<TSource>, SideJoin<TSecond, TSource>>>(
                    Expression.MemberInit(
                        Expression.New(typeof(SideJoin<TSecond, TSource>)),
                        Expression.Bind(typeof(SideJoin<TSecond, TSource>).GetMethod("set_Source", new Type[] { typeof(TSecond) }), secondParameter),
                        Expression.Bind(typeof(SideJoin<TSecond, TSource>).GetMethod("set_Joined", new Type[] { typeof(IEnumerable<TSource>) }), joinedParameter)),
                    secondParameter,
                    joinedParameter))
                .SelectMany<SideJoin<TSecond, TSource>, TSource, TResult>(
                g => g.Joined.DefaultIfEmpty(),
                sideJoinResultSelector);
        }
    }
}
